/*
 * Holds a bg GameObject reference; Start and Update do nothing.
 */
using UnityEngine;

public class SceneryGenrator : MonoBehaviour {

    public GameObject bg;

    void Start()
    {

    }

    void Update()
    {

    }
}
