// Replacement for another maker's Unity script ZPlayerPrefs: PlayerPrefs whose keys and values are
// stored only in encrypted form, under a key made from the pass and salt given to Initialize.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ZPlayerPrefs
{
    static byte[] key, iv;

    public static void Initialize(string pass, string salt)
    {
        var bytes = Rfc2898DeriveBytes.Pbkdf2(pass, Encoding.UTF8.GetBytes(salt), 10000, HashAlgorithmName.SHA256, 48);
        key = bytes[..32];
        iv = bytes[32..];
    }

    public static bool HasKey(string key) => PlayerPrefs.HasKey(Encrypt(key));

    public static string GetString(string key)
    {
        var stored = PlayerPrefs.GetString(Encrypt(key));
        return stored.Length == 0 ? stored : Decrypt(stored);
    }

    public static void SetString(string key, string value) => PlayerPrefs.SetString(Encrypt(key), Encrypt(value));

    // A fixed IV keeps a key's stored form the same each time, so it can be looked up.
    static string Encrypt(string text)
    {
        using var aes = Aes.Create();
        aes.Key = key;
        return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv));
    }

    static string Decrypt(string text)
    {
        using var aes = Aes.Create();
        aes.Key = key;
        return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), iv));
    }
}
