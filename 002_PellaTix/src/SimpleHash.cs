using System;
using System.Text;

internal class SimpleHash
{
    /// <summary>
    /// Returns base64 of the hash bytes followed by the salt bytes; VerifyHash depends on that
    /// layout. Unrecognised or null algorithm names fall back to MD5. For example, SHA256 with a
    /// 4-byte salt gives 36 bytes, which is 48 base64 characters.
    /// </summary>
    public static string ComputeHash(string plainText, string hashAlgorithm, byte[] saltBytes)
    {
        // If salt is not specified, generate it on the fly.
        if (saltBytes == null)
        {
            // Define min and max salt sizes.
            int minSaltSize = 4;
            int maxSaltSize = 8;

            // Generate a random number for the size of the salt.
            Random rng = new Random();
            // The upper bound is exclusive, so a generated salt is 4 to 7 bytes.
            int saltSize = rng.Next(minSaltSize, maxSaltSize);

            // Allocate a byte array, which will hold the salt.
            saltBytes = new byte[saltSize];

            // Initialize a random number generator.
            System.Security.Cryptography.RNGCryptoServiceProvider rngCsp = new System.Security.Cryptography.RNGCryptoServiceProvider();

            // Fill the salt with cryptographically strong byte values.
            rngCsp.GetNonZeroBytes(saltBytes);
        }

        // Convert plain text into a byte array.
        byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);

        // Allocate array, which will hold plain text and salt.
        byte[] plainTextWithSaltBytes = new byte[plainTextBytes.Length + saltBytes.Length];

        // Copy plain text bytes into resulting array.
        for (int i = 0; i < plainTextBytes.Length; i++)
            plainTextWithSaltBytes[i] = plainTextBytes[i];

        // Append salt bytes to the resulting array.
        for (int i = 0; i < saltBytes.Length; i++)
            plainTextWithSaltBytes[plainTextBytes.Length + i] = saltBytes[i];

        // Because we support multiple hashing algorithms, we must define
        // hash object as a common (abstract) base class. We will specify the
        // actual hashing algorithm class later during object creation.
        System.Security.Cryptography.HashAlgorithm hash;

        // Make sure hashing algorithm name is specified.
        if (hashAlgorithm == null)
            hashAlgorithm = "";

        // Initialize appropriate hashing algorithm class.
        switch (hashAlgorithm.ToUpper())
        {
            case "SHA1":
                hash = new System.Security.Cryptography.SHA1Managed();
                break;

            case "SHA256":
                hash = new System.Security.Cryptography.SHA256Managed();
                break;

            case "SHA384":
                hash = new System.Security.Cryptography.SHA384Managed();
                break;

            case "SHA512":
                hash = new System.Security.Cryptography.SHA512Managed();
                break;

            // Must stay in step with the size table in VerifyHash, which assumes MD5 for any name
            // not listed.
            default:
                hash = new System.Security.Cryptography.MD5CryptoServiceProvider();
                break;
        }

        // Compute hash value of our plain text with appended salt.
        byte[] hashBytes = hash.ComputeHash(plainTextWithSaltBytes);

        // Create array which will hold hash and original salt bytes.
        byte[] hashWithSaltBytes = new byte[hashBytes.Length +
            saltBytes.Length];

        // Copy hash bytes into resulting array.
        for (int i = 0; i < hashBytes.Length; i++)
            hashWithSaltBytes[i] = hashBytes[i];

        // Append salt bytes to the result.
        for (int i = 0; i < saltBytes.Length; i++)
            hashWithSaltBytes[hashBytes.Length + i] = saltBytes[i];

        // Convert result into a base64-encoded string.
        string hashValue = System.Convert.ToBase64String(hashWithSaltBytes);

        // Return the result.
        return hashValue;
    }

    /// <summary>
    /// Splits the stored value at the digest length for the named algorithm, treats the rest as
    /// salt and rehashes. Invalid base64 makes FromBase64String throw instead of returning false.
    /// </summary>
    public static bool VerifyHash(string plainText, string hashAlgorithm, string hashValue)
    {
        // Convert base64-encoded hash value into a byte array.
        byte[] hashWithSaltBytes = Convert.FromBase64String(hashValue);

        if (hashAlgorithm==null)
            hashAlgorithm = "";

        int hashSizeInBits, hashSizeInBytes;

        // Make sure that hashing algorithm name is specified.
        // Initialize appropriate hashing algorithm class.
        switch (hashAlgorithm.ToUpper())
        {
            case "SHA1":
                hashSizeInBits = 160;
                break;

            case "SHA256":
                hashSizeInBits = 256;
                break;

            case "SHA384":
                hashSizeInBits = 384;
                break;

            case "SHA512":
                hashSizeInBits = 512;
                break;

            default: // Must be MD5
                hashSizeInBits = 128;
                break;
        }

        // Convert size of hashing algorithm from bits to bytes.
        hashSizeInBytes = hashSizeInBits / 8;

        // Make sure that the specified hash value is long enough.
        if (hashWithSaltBytes.Length < hashSizeInBytes)
            return false;

        // Allocate array to hold original salt bytes retrieved from hash.
        byte[] saltBytes = new byte[hashWithSaltBytes.Length -
            hashSizeInBytes];

        // Copy salt from the end of the hash to the new array.
        for (int i = 0; i < saltBytes.Length; i++)
            saltBytes[i] = hashWithSaltBytes[hashSizeInBytes + i];

        // Compute a new hash string.
        string expectedHashString =
            ComputeHash(plainText, hashAlgorithm, saltBytes);

        // If the computed hash matches the specified hash,
        // the plain text value must be correct.
        return (hashValue == expectedHashString);
    }

    public static string GetSubHash(string plainText, int hashLength)
    {
        // The fixed salt makes the result deterministic for a given input. SHA512 plus 4 salt
        // bytes is 68 bytes, which is 92 base64 characters, so a hashLength above 92 makes
        // Substring throw.
        string hashVal =  ComputeHash(plainText, "SHA512", Encoding.UTF8.GetBytes("0000")).Substring(0, hashLength);
        
        // Hex-encodes each character of the base64 prefix as two hex digits, so hashLength 4 gives
        // 8 hex characters.
        return BitConverter.ToString(Encoding.Default.GetBytes(hashVal)).Replace("-", "");


    }
}
