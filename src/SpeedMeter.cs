/*
 * Moves a needle along X by the player's speed: once PlayerInit finds the Player-tagged
 * Rigidbody2D, Update sets the needle's local x to squared speed minus 260, or a fixed -250 after
 * StopSpeedMeter.
 */
using UnityEngine;

public class SpeedMeter : MonoBehaviour {
    public GameObject Needle;
    public Rigidbody2D Player;
    public bool PlayerAssigned;
    public float MaxY, MinY;
    public float Current;
    bool IsDead = false;

	// Use this for initialization
	void Start () {
	
	}
    public void PlayerInit()
    {

        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        PlayerAssigned = true;
    }
    public void StopSpeedMeter()
    {
        IsDead = true;
    }

	// Update is called once per frame
	void Update () {
	
        if(PlayerAssigned)
        {
            if (!IsDead)
            {
                // Squared speed, so 10 units per second gives 100 - 260 = -160.
                Current = Player.velocity.sqrMagnitude - 260;
            }
            else
            {
                Current = -250;
            }
            
            Needle.GetComponent<RectTransform>().localPosition = new Vector3(Current , 0.00006568432f  , 0);
        }
	}
}
