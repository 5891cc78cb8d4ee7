/*
 * Loads the sound-effect and music on/off settings from the PlayerPrefx keys MFX and MCS,
 * defaulting both to on at first run, and shows each as a white (on) or red (off) button. Music is
 * the AudioSource on the first child; each toggle flips its flag and button color, the music
 * toggle also stops or plays it, and both save the new flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundControl : MonoBehaviour {

    public bool fx, music;
    public Button fxButton, mcsButton;
    public AudioSource Music;
    // Use this for initialization
    void Start () 
    {
        Music = transform.GetChild(0).GetComponent<AudioSource>();
        if (PlayerPrefx.IsAvailable("MFX"))
        {
            
            fx = PlayerPrefx.GetBool("MFX");
            music = PlayerPrefx.GetBool("MCS");

        }
        else
        {
            PlayerPrefx.SetBool("MFX", true);
            PlayerPrefx.SetBool("MCS", true);
            fx = true;
            music = true;
        }
        if(fx)
        {
            fxButton.image.color = Color.white;
        }
        else
        {
            fxButton.image.color = Color.red;
        }

        if (music)
        {
            mcsButton.image.color = Color.white;
            Music.Play();
        }
        else
        {
            mcsButton.image.color = Color.red;
        }
    }
    /// <summary>
    /// Halves the current volume; setFulVol doubles it, so a half then a full call restores the
    /// level, e.g. 0.8 to 0.4 and back to 0.8.
    /// </summary>
    public void setHalfVol()
    {
        Music.volume = Music.volume / 2;
    }
    public void setFulVol()
    {
        Music.volume = Music.volume + Music.volume;
    }
    public void ToggleFX()
    {
        if(fx)
        {
            fx = false;
            fxButton.image.color = Color.red;
        }
        else
        {
            fx = true;
            fxButton.image.color = Color.white;
        }
        // fx only changes the saved flag and button color here; nothing in this class plays
        // effects.
        PlayerPrefx.SetBool("MFX", fx); 
    }
    public void ToggleMusci()
    {
        if(music)
        {
            music = false;
            mcsButton.image.color = Color.red;
            Music.Stop();

        }
        else
        {
            music = true;
            Music.Play();
            mcsButton.image.color = Color.white;

        }
        PlayerPrefx.SetBool("MCS", music); 
    }
    void Update () 
    {
	
	}
}
