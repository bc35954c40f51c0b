/*
 * Loads and saves whole numbers under string keys through PlayerPrefs, with a default used when a
 * key is absent.
 */
using UnityEngine;

/**
 * Saved values, kept in PlayerPrefs.
 */
public static class Data
{
    public static int LoadInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SaveInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
