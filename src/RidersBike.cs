/*
 * Drives a bike-then-rider selection screen: Next and Prev move the current bike or rider index,
 * SetBike swaps the shown model and lock overlay, and the Select methods either advance or buy the
 * current item with coins. Ownership flags are saved in PlayerPrefx under "Block"+index and
 * "Rlock"+index and loaded into BLocks and RLocks by Start, which the purchase paths call again
 * after spending. The Bike flag picks which list the shared methods act on, and the current
 * choices are saved to PlayerPrefs as "Bike" and "Rider".
 */
using UnityEngine;
using UnityEngine.UI;

public class RidersBike : MonoBehaviour {
    public GameObject[] Bikes;
    public GameObject[] BikesFinal;
    public GameObject[] Riders;
    public GameObject RiderUI;
    public GameObject BikesUI;
    public Image Lock;
    public Image Lock2;
    public Button NextButton;
    public Button NextButton2;
    public bool Bike = true;
    public int[] bPrices, rPrices;
    /// <summary>
    /// True at an index means that bike or rider is owned, so SetBike hides the lock image and
    /// labels the button Next.
    /// </summary>
    public bool[] BLocks, RLocks;
    /// <summary>
    /// cb and cr index the bike and rider on view; Oldb and Oldr keep the index before the last
    /// step so SetBike can hide that model.
    /// </summary>
    public int cb, cr;
    public int Oldb, Oldr;
    /// <summary>
    /// When set, Start erases all saved PlayerPrefs and sets Coins to 10000.
    /// </summary>
    public bool FakeCoins;
    void Start()
    {
        // Both lock arrays are sized by the longer of Bikes and Riders, so every bike and rider
        // index has a flag.
        int count = Mathf.Max(Bikes.Length, Riders.Length);
        BLocks = new bool[count];
        RLocks = new bool[count];
        if (FakeCoins)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("Coins", 10000);
        }
        // A saved Block0 marks that flags were written before, so all of them are read back.
        if (PlayerPrefx.IsAvailable("Block0"))
        {
            for (int i = 0; i < count; i++)
            {
                BLocks[i] = PlayerPrefx.GetBool("Block" + i);
                RLocks[i] = PlayerPrefx.GetBool("Rlock" + i);
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                PlayerPrefx.SetBool("Block" + i, false);
                PlayerPrefx.SetBool("Rlock" + i, false);
                // Rewritten on every pass; at i = 0 it runs after the false write and before the
                // read, so index 0 of both lists starts owned.
                PlayerPrefx.SetBool("Block" + 0, true);
                PlayerPrefx.SetBool("Rlock" + 0, true);
                BLocks[i] = PlayerPrefx.GetBool("Block" + i);
                RLocks[i] = PlayerPrefx.GetBool("Rlock" + i);
            }
        }
        // Saves the current indices and shows the final model for the current bike.
        PlayerPrefs.SetInt("Bike", cb);
        PlayerPrefs.SetInt("Rider", cr);
        BikesFinal[cb].SetActive(true);
    }

    void Update()
    {

    }
    /// <summary>
    /// Refreshes whichever list Bike selects: an owned item gets a transparent lock and a Next
    /// label, a locked one a white lock and an Unlock label.
    /// </summary>
    void SetBike()
    {
        if(Bike)
        {
            if (BLocks[cb])
            {
                Lock.color = new Color(1, 1, 1, 0);
                NextButton.GetComponentInChildren<Text>().text = "Next";
            }
            else
            {
                Lock.color = Color.white;
                NextButton.GetComponentInChildren<Text>().text = "Unlock";
            }
            Bikes[cb].SetActive(true);
            // At either end Next and Prev leave the index unchanged, so Oldb equals cb and hiding
            // it would hide the model just shown.
            if (Oldb != cb)
            {
                Bikes[Oldb].SetActive(false);
            }
            PlayerPrefs.SetInt("Bike", cb);
        }
        else
        {
            if (RLocks[cr])
            {
                Lock2.color = new Color(1, 1, 1, 0);
                NextButton2.GetComponentInChildren<Text>().text = "Next";
            }
            else
            {
                Lock2.color = Color.white;
                NextButton2.GetComponentInChildren<Text>().text = "Unlock";
            }
            Riders[cr].SetActive(true);
            if (Oldr != cr)
            {
                Riders[Oldr].SetActive(false);
            }
            PlayerPrefs.SetInt("Rider", cr);
        }
    }
    /// <summary>
    /// Owned bike: switch to the rider screen and show the chosen bike. Otherwise buy it when Coins
    /// covers bPrices[cb], e.g. 500 coins and price 300 leaves 200, then reload flags through Start
    /// and refresh; with too few coins nothing happens.
    /// </summary>
    public void SelectRider()
    {
        if (BLocks[cb])
        {
            Bike = false;
            RiderUI.SetActive(true);
            BikesUI.SetActive(false);
            // Bike is now false, so this refreshes the rider side.
            SetBike();
            BikesFinal[cb].SetActive(true);
        }
        else
        {
            if(bPrices[cb] <= PlayerPrefs.GetInt("Coins"))
            {
                PlayerPrefx.SetBool("Block" + cb, true);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - bPrices[cb]);
                GameObject.Find("CoinsText").GetComponent<Text>().text = PlayerPrefs.GetInt("Coins").ToString();
                Start();
                SetBike();
                // Buying bike 3 or 4 also sets the M3 or M8 flag before MissionsUI.Start runs
                // again.
                if (cb == 3)
                {
                    PlayerPrefx.SetBool("M3", true);
                }   
                if (cb == 4)
                {
                    PlayerPrefx.SetBool("M8", true);
                }
                GetComponent<MissionsUI>().Start();
            }
        }
    }
    /// <summary>
    /// Same pattern for riders: an owned rider sends LoadMissions to this GameObject's components,
    /// otherwise rPrices[cr] is paid from Coins and the flags reloaded.
    /// </summary>
    public void SelectMission()
    {
        if (RLocks[cr])
        {
            SendMessage("LoadMissions");
            SetBike();
        }
        else
        {
            if (rPrices[cr] <= PlayerPrefs.GetInt("Coins"))
            {
                PlayerPrefx.SetBool("Rlock" + cr, true);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - rPrices[cr]);
                GameObject.Find("CoinsText").GetComponent<Text>().text = PlayerPrefs.GetInt("Coins").ToString();
                Start();
                SetBike();
            }
        }
    }
    /// <summary>
    /// Hides the final bike model and returns to the bike list.
    /// </summary>
    public void BackToBikes()
    {
        BikesFinal[cb].SetActive(false);
        Bike = true;
        RiderUI.SetActive(false);
        BikesUI.SetActive(true);
    }
    /// <summary>
    /// Steps forward but stops at the last entry, e.g. with 5 bikes cb stays at 4, keeping the
    /// index in range.
    /// </summary>
    public void Next()
    {
        if(Bike)
        {
            Oldb = cb;
            if (cb < Bikes.Length - 1)
            {
                cb++;
            }
        }
        else
        {
            Oldr = cr;
            if (cr < Riders.Length - 1)
            {
                cr++;
            }
        }
        SetBike();
    }
    /// <summary>
    /// Mirror of Next, stopping at index 0.
    /// </summary>
    public void Prev()
    {
        if (Bike)
        {
            Oldb = cb;
            if (cb > 0)
            {
                cb--;
            }
        }
        else
        {
            Oldr = cr;
            if (cr > 0)
            {
                cr--;
            }
        }
        SetBike();
    }
}
