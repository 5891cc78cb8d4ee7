/*
 * Counts elapsed time while started and writes it as minutes and seconds into MText each frame.
 * Total and TotalSeconds keep the whole run, while Seconds cycles each minute and Minuts counts
 * the cycles; ResetTimer clears everything and stops.
 */
using UnityEngine;
using UnityEngine.UI;


public class TimeCalculator : MonoBehaviour {
    public Text MText;

    bool isStart = false;
    int TotalSeconds;
    int Minuts;
    float Seconds;
    float Total = 0;
    bool MinutSet;
	// Use this for initialization
	void Start () {
	
	}
    //Function To Start
    public void StartTimer()
    {
        isStart = true;
    }
    //Function To Stop
    public void StopTimer()
    {
        isStart = false;
    }
    //Function To Reset
    public void ResetTimer()
    {
        Seconds = 0;
        Minuts = 0;
        Total = 0;
        TotalSeconds = 0;
        isStart = false;
        MinutSet = false;

    }
    public bool IsStart()
    {
        return isStart;
    }
    public int TotalTime()
    {
        return TotalSeconds;
    }
    public int GetMinuts()
    {
        return Minuts;
    }
    public int GetSeconds()
    {
        return Mathf.RoundToInt(Seconds);
    }
	// Update is called once per frame
	void Update () {

        if(isStart)
        {
            Seconds += Time.deltaTime;
            Total += Time.deltaTime;
            TotalSeconds = Mathf.RoundToInt(Total);
            // Minuts steps up once at 59.5 s, MinutSet blocking repeats; at 60.5 s Seconds drops
            // to 0.5 and the flag clears for the next minute.
            if(Seconds >= 59.5f && !MinutSet)
            {
                Minuts++;
                MinutSet = true;
            }
            if(Seconds>=60.5f)
            {
                MinutSet = false;
                Seconds = 0.5f;
            }
            // Prefixes a single 0 to the minutes and does not pad seconds, e.g. 1 minute 5 seconds
            // reads 01:5.
            MText.text = "0" + Minuts + ":"  + Mathf.RoundToInt(Seconds);
        }
	}
}
