/*
 * Eases Obj's RectTransform y toward To for StandTime seconds after ShowMission, then toward From
 * for 3 seconds. The Reverse coroutine switches the start and rev flags that Update reads;
 * Mathf.Lerp with Speed times deltaTime moves part of the way each frame, approaching each target
 * without exactly reaching it.
 */
using UnityEngine;
using System.Collections;

public class UIAnimation : MonoBehaviour {
    public GameObject Obj;
    public float From, To;
    public float Speed;
    bool rev;
    bool start;
    Vector3 v3;
    RectTransform rt;
    public float StandTime = 3;

    public void ShowMission()
    {
        rt = Obj.GetComponent<RectTransform>();
        v3 = rt.position;
        start = true;
        StartCoroutine(Reverse());
    }
    IEnumerator Reverse()
    {
        yield return new WaitForSeconds(StandTime);
        rev = true;
        start = false;
        yield return new WaitForSeconds(3);
        rev = false;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(start)
        {
            v3.y = Mathf.Lerp(v3.y, To, Speed * Time.deltaTime);
            rt.position = v3;
        }
        else if (rev)
        {
            v3.y = Mathf.Lerp(v3.y, From, Speed * Time.deltaTime);
            rt.position = v3;
        }
	}
}
