using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace Sytavio.RENBETIX.Sidekick.Common
{
    public class Hasher
    {
        #region Constructors

        /// <summary>
        /// Constructs an instance of this class
        /// </summary>
        /// <returns></returns>
        public Hasher()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Computes the hash value for the specified string and returns it as a Base64 string.
        /// </summary>
        /// <param name="value">The string on which to compute the hash code.</param>
        /// <returns></returns>
        public string ComputeHash(string value)
        {
            List<byte> hash = new List<byte>(ComputeHashToBytes(value));

            // SHA-256 gives 32 bytes, which Base64 turns into 44 characters ending in one "=".
            return Convert.ToBase64String(hash.ToArray());
        }

        /// <summary>
        /// Computes the hash value for the specified string.
        /// </summary>
        /// <param name="value">The string on which to compute the hash code.</param>
        /// <returns></returns>
        public IList<byte> ComputeHashToBytes(string value)
        {
            // Encoding.Unicode is UTF-16 little-endian, so "A" is hashed as the two bytes 0x41
            // 0x00. Any other side comparing hashes must encode the same way.
            List<byte> buffer = new List<byte>(Encoding.Unicode.GetBytes(value));
            // Create a new SHA256 hash object.
            using (HashAlgorithm hashAlgorithm = new SHA256Managed())
            {
                // Compute and return the hash values.
                return new List<byte>(hashAlgorithm.ComputeHash(buffer.ToArray()));
            }


        }

        #endregion
    }
}
