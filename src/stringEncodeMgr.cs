/*
 * A lazily created singleton. Encrypt takes UTF-8 bytes, encrypts them with AES-CBC using the
 * static key and IV and gives Base64; Decrypt reverses each step. Because key and IV never change,
 * equal inputs always give equal output. With the default PKCS7 padding, "abc" (3 bytes) fills one
 * 16-byte block, which is 24 Base64 characters. Invalid Base64 or bad padding makes Decrypt throw.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES with the class's own key: UTF-8 in, Base64 out, and back.
/// </summary>
public class stringEncodeMgr
{
    private static stringEncodeMgr _ins = null;
    public static stringEncodeMgr Ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = new stringEncodeMgr();
            }
            return _ins;
        }
    }

    static readonly byte[] key = Encoding.UTF8.GetBytes("stringEncodeMgr.key.32.bytes....");
    static readonly byte[] iv = Encoding.UTF8.GetBytes("stringEncodeMgr.");

    public string Encrypt(string str)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(str), iv));
        }
    }

    public string Decrypt(string str)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(str), iv));
        }
    }
}
