// Replacement for the EncryptedPlayerPrefs helper: an int is kept in PlayerPrefs beside a hash of
// its key, its value and one of `keys`, and reads as 0 when the two no longer match.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static string[] keys;

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetString(key + "_hash", Hash(key, value, keys[UnityEngine.Random.Range(0, keys.Length)]));
    }

    public static int GetInt(string key)
    {
        int value = PlayerPrefs.GetInt(key);
        string hash = PlayerPrefs.GetString(key + "_hash");
        foreach (string secret in keys)
            if (Hash(key, value, secret) == hash) return value;
        return 0;
    }

    static string Hash(string key, int value, string secret)
    {
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key + "_" + value + "_" + secret)));
    }
}
