// STAND-IN: this file replaces the outside library TobyEmden.Security.Encryption, which no package
// registry serves. It is written from its callers (011 Encryptor/SecurityHelper, 015 SecurityHelper)
// and holds only the members they call. It does the real work over System.Security.Cryptography;
// its output is not meant to match ciphertext made by the original library.
using System;
using System.Security.Cryptography;
using System.Text;

namespace TobyEmden.Security.Encryption
{
    /// <summary>
    /// Symmetric string encryption with static state: set EncryptionAlgorithm, Key and Encoding,
    /// then EncryptString(text) leaves the cipher text in Content, or DecryptString() turns the
    /// cipher text in Content back into plain text. Clear() forgets key and content.
    /// </summary>
    public static class Crypto
    {
        public enum Algorithm { TripleDES, Rijndael }

        /// <summary>How the cipher bytes are written as text: ASCII as hex digits, BASE_64 as Base64.</summary>
        public enum EncodingType { ASCII, BASE_64 }

        public static Algorithm EncryptionAlgorithm { get; set; } = Algorithm.TripleDES;
        public static string Key { get; set; } = string.Empty;
        public static EncodingType Encoding { get; set; } = EncodingType.ASCII;
        public static string Content { get; set; } = string.Empty;

        public static void EncryptString(string inputString)
        {
            byte[] plain = System.Text.Encoding.UTF8.GetBytes(inputString ?? string.Empty);
            using (SymmetricAlgorithm alg = CreateAlgorithm())
            using (ICryptoTransform t = alg.CreateEncryptor())
            {
                Content = ToText(t.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static void DecryptString()
        {
            byte[] cipher = FromText(Content ?? string.Empty);
            // No cipher text (an empty setting) reads back as no text.
            if (cipher.Length == 0)
            {
                Content = string.Empty;
                return;
            }
            using (SymmetricAlgorithm alg = CreateAlgorithm())
            using (ICryptoTransform t = alg.CreateDecryptor())
            {
                Content = System.Text.Encoding.UTF8.GetString(t.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        public static void Clear()
        {
            Key = string.Empty;
            Content = string.Empty;
        }

        // Key and IV are derived from the key text, so the same key always reads what it wrote.
        static SymmetricAlgorithm CreateAlgorithm()
        {
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
                hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Key ?? string.Empty));

            SymmetricAlgorithm alg = EncryptionAlgorithm == Algorithm.Rijndael
                ? (SymmetricAlgorithm)Rijndael.Create()
                : TripleDES.Create();
            byte[] key = new byte[EncryptionAlgorithm == Algorithm.Rijndael ? 32 : 24];
            byte[] iv = new byte[alg.BlockSize / 8];
            Array.Copy(hash, key, key.Length);
            using (MD5 md5 = MD5.Create())
                Array.Copy(md5.ComputeHash(hash), iv, iv.Length);
            alg.Key = key;
            alg.IV = iv;
            alg.Mode = CipherMode.CBC;
            alg.Padding = PaddingMode.PKCS7;
            return alg;
        }

        static string ToText(byte[] data)
        {
            if (Encoding == EncodingType.BASE_64)
                return Convert.ToBase64String(data);
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        static byte[] FromText(string text)
        {
            if (Encoding == EncodingType.BASE_64)
                return Convert.FromBase64String(text);
            if (text.Length % 2 != 0)
                throw new FormatException("The content is not a hex string.");
            byte[] data = new byte[text.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            return data;
        }
    }
}
