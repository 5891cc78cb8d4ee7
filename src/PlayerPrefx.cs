using UnityEngine;

/// <summary>
/// Bools kept in PlayerPrefs as 1 and 0, and a check that a key was saved.
/// </summary>
public static class PlayerPrefx {

    public static bool IsAvailable(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key) == 1;
    }
}
