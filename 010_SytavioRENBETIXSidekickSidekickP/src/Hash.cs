/*
 * Pairs an RSA public key with a signature byte array; equality compares only the signatures,
 * length first and then byte by byte.
 */
using System;
using System.Security.Cryptography;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class Hash :IEquatable<Hash>
    {
        public RSAParameters PublicParam;
        public byte[] Signature;

        public bool Equals(Hash other)
        {
            bool result = false;
            if (this.Signature.Length == other.Signature.Length)
            {
                int i = 0;
                while ((i < this.Signature.Length) && (this.Signature[i] == other.Signature[i]))
                {
                    i++;
                }
                if (i == this.Signature.Length)
                {
                    result = true;
                }
            }
            return result;
        }

        public override int GetHashCode()
        {
            // BitConverter.ToInt32 reads bytes 0 to 3, so a Signature shorter than four bytes
            // throws here.
            return BitConverter.ToInt32(this.Signature, 0);
        }
    }
}
