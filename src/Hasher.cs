/*
 * Produces lowercase hex MD5 digests of a string with a fixed secret appended, using one constant
 * for web data and another for saved prefs. IsHashOf and IsPrefHashOf recompute the digest and
 * compare strings exactly, so the stored hash must be lowercase.
 */
using System.Text;
using System.Security;
using System.Security.Cryptography;

public static class Hasher {

    const string hashPass = "pass";
    const string prefsPass = "prefspass";
    /// <summary>
    /// Shared MD5 instance created once in the static constructor; every Hash call reuses it.
    /// </summary>
    static MD5CryptoServiceProvider md5;
    static UTF8Encoding encoder;

    static Hasher()
    {
        md5 = new MD5CryptoServiceProvider();
        encoder = new UTF8Encoding();
    }

    public static string HashWWW(string strToHash)
    {
        return Hash(strToHash, hashPass);
    }

    public static string HashPrefs(string strToHash)
    {
        return Hash(strToHash, prefsPass);
    }

    public static string Hash(string strToHash, string pass)
    {
        // The pass is appended after the input before UTF-8 encoding.
        byte[] hashBytes = md5.ComputeHash(encoder.GetBytes(strToHash + pass));

        StringBuilder sb = new StringBuilder(32);

        for(int i = 0; i < hashBytes.Length; i++)
        {
            // Each of the 16 bytes becomes two hex digits, with 0x0a written as "0a", giving 32
            // characters in all.
            sb.Append(System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0'));
        }

        return sb.ToString().PadLeft(32, '0');
    }

    public static bool IsHashOf(string checkedString, string hash)
    {
        return HashWWW(checkedString) == hash;
    }

    public static bool IsPrefHashOf(string checkedString, string hash)
    {
        return HashPrefs(checkedString) == hash;
    }
}
