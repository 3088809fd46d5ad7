/*
 * Encrypts and decrypts strings with TripleDES through the static Crypto class, using the key
 * passed to the constructor. Each call sets the algorithm, key and ASCII encoding, runs the
 * operation, reads Content, then clears Crypto's state.
 */
using System;
using System.Text;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	public class Encryptor
	{
		#region Constructors

		public Encryptor(string key)
		{
			this.key = key;
		}

		#endregion

		#region Variables

		private const string defaultEncryptionKey = @"YOUR-ENCRYPTION-KEY";
		private string key = @"YOUR-ENCRYPTION-KEY";

		#endregion

		#region Methods

        public string EncryptString(String inputString)
        {
            string retVal = "";

            // Crypto's settings are static and shared with SecurityHelper, so all three are set on
            // every call rather than once.
            TobyEmden.Security.Encryption.Crypto.EncryptionAlgorithm = TobyEmden.Security.Encryption.Crypto.Algorithm.TripleDES;
            TobyEmden.Security.Encryption.Crypto.Key = key;
            TobyEmden.Security.Encryption.Crypto.Encoding = TobyEmden.Security.Encryption.Crypto.EncodingType.ASCII;

            // The result lands in Crypto.Content, not a return value, so it must be read before
            // Clear.
            TobyEmden.Security.Encryption.Crypto.EncryptString(inputString);
            retVal = TobyEmden.Security.Encryption.Crypto.Content;
            TobyEmden.Security.Encryption.Crypto.Clear();

            return retVal;
        }

        public string DecryptString(String inputString)
        {
            string retVal = "";
            
            TobyEmden.Security.Encryption.Crypto.EncryptionAlgorithm = TobyEmden.Security.Encryption.Crypto.Algorithm.TripleDES;
            TobyEmden.Security.Encryption.Crypto.Key = key;
            TobyEmden.Security.Encryption.Crypto.Encoding = TobyEmden.Security.Encryption.Crypto.EncodingType.ASCII;

            // Decryption takes its input from Content and writes the plaintext back there.
            TobyEmden.Security.Encryption.Crypto.Content = inputString;
            TobyEmden.Security.Encryption.Crypto.DecryptString();
            retVal = TobyEmden.Security.Encryption.Crypto.Content;
            TobyEmden.Security.Encryption.Crypto.Clear();

            return retVal;
        }
		#endregion
	}
}
