using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace PellaTix
{
    /// <summary>
    /// Writes an RSA key pair as the lines of a PEM file: the PKCS#1 RSAPrivateKey structure
    /// (which holds the public key too), DER-encoded, in base64 lines of 64 characters.
    /// </summary>
    class KeyPairExporter
    {
        public string[] ExportKeyPair(RSACryptoServiceProvider rsa)
        {
            RSAParameters p = rsa.ExportParameters(true);
            var body = new MemoryStream();
            WriteInteger(body, new byte[] { 0 }); // version
            foreach (byte[] value in new[] { p.Modulus, p.Exponent, p.D, p.P, p.Q, p.DP, p.DQ, p.InverseQ })
                WriteInteger(body, value);

            var der = new MemoryStream();
            der.WriteByte(0x30); // SEQUENCE
            WriteLength(der, (int)body.Length);
            body.WriteTo(der);

            string base64 = Convert.ToBase64String(der.ToArray());
            var lines = new List<string> { "-----BEGIN RSA PRIVATE KEY-----" };
            for (int i = 0; i < base64.Length; i += 64)
                lines.Add(base64.Substring(i, Math.Min(64, base64.Length - i)));
            lines.Add("-----END RSA PRIVATE KEY-----");
            return lines.ToArray();
        }

        /// <summary>
        /// A DER INTEGER of an unsigned big-endian value: leading zeros dropped, and one zero byte
        /// put back when the top bit is set, so the number stays positive.
        /// </summary>
        private static void WriteInteger(Stream s, byte[] value)
        {
            int start = 0;
            while (start < value.Length - 1 && value[start] == 0)
                start++;
            bool pad = (value[start] & 0x80) != 0;
            s.WriteByte(0x02);
            WriteLength(s, value.Length - start + (pad ? 1 : 0));
            if (pad)
                s.WriteByte(0);
            s.Write(value, start, value.Length - start);
        }

        private static void WriteLength(Stream s, int length)
        {
            if (length < 0x80)
            {
                s.WriteByte((byte)length);
                return;
            }
            var bytes = new List<byte>();
            for (int l = length; l > 0; l >>= 8)
                bytes.Insert(0, (byte)(l & 0xFF));
            s.WriteByte((byte)(0x80 | bytes.Count));
            s.Write(bytes.ToArray(), 0, bytes.Count);
        }
    }
}
