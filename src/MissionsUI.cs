using UnityEngine;

public class MissionsUI : MonoBehaviour {
    public GameObject[] Done;
    public GameObject RiderUI;
    public GameObject MissionUI;

    /// <summary>
    /// Marks each mission done or not from its saved flag "M" + i; RidersBike calls it again after
    /// a purchase that completes a mission.
    /// </summary>
    public void Start()
    {
        for (int i = 0; i < Done.Length; i++)
        {
            Done[i].SetActive(PlayerPrefx.GetBool("M" + i));
        }
    }
    /// <summary>
    /// Reached by SendMessage when an owned rider is chosen: leaves the rider screen for the missions.
    /// </summary>
    public void LoadMissions()
    {
        RiderUI.SetActive(false);
        MissionUI.SetActive(true);
    }
}
