/*
 * Toggles two animated panels with one call: ShowPanel plays ShowPanel or HidePanel on both
 * Animators and flips IsShowing.
 */
using UnityEngine;

public class SettingPanelControll : MonoBehaviour {
    public Animator panel1, panel2;
    public bool IsShowing = false;
	// Use this for initialization
	void Start () {
        // Speed 0 freezes both Animators until the first ShowPanel sets speed 2, which hiding then
        // reuses.
        panel1.speed = 0;
        panel2.speed = 0;
        IsShowing = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowPanel()
    {
        
        if (!IsShowing)
        {
            IsShowing = true;
            panel1.Play("ShowPanel");
            panel2.Play("ShowPanel");
            panel1.speed = 2;
            panel2.speed = 2;
        }
        else
        {
            IsShowing = false;
            panel1.Play("HidePanel");
            panel2.Play("HidePanel");
        }
    }
}
