/*
 * Moves this object along X at Speed units per second while IsScroll is set, wrapping it to the
 * far side once it passes 15.9 either way.
 */
using UnityEngine;


public class Scrolling : MonoBehaviour {

    public float Speed;

    public bool IsScroll = true;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (IsScroll)
        {
            transform.Translate(Speed * Time.deltaTime, 0, 0);
            if (Speed < 0)
            {
                // Moving left, reaching x = -15.9 puts it at x = 16; moving right, reaching 15.9
                // puts it at -16.
                if (transform.position.x <= -15.9f)
                {
                    this.gameObject.transform.position = new Vector3(16, transform.position.y, transform.position.z);
                }
            }
            else if (transform.position.x >= 15.9f)
            {
                this.gameObject.transform.position = new Vector3(-16, transform.position.y, transform.position.z);
            }
        }
	
	}
}
