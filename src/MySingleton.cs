/*
 * Keeps one MySingleton alive across scene loads: the first Awake claims the static instance, and
 * any later copy destroys its own GameObject.
 */
using UnityEngine;

public class MySingleton : MonoBehaviour {

    public MySingleton()
    {

    }
    private static MySingleton instance = null;
    public static MySingleton Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }
}
