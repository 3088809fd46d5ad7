/*
 * Static counterpart of Encryptor that uses a class-level constant key. Encrypt and decrypt both
 * set the shared static Crypto settings, run the operation, read Content, then call Clear.
 */
using System;
using System.Text;
using TobyEmden.Security.Encryption;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	public class SecurityHelper
	{
		private const string EncryptionKey = @"YOUR-ENCRYPTION-KEY";

		public static string EncryptString(String inputString)
		{
			string retVal = "";

			Crypto.EncryptionAlgorithm = Crypto.Algorithm.TripleDES;
			Crypto.Key = EncryptionKey;
			Crypto.Encoding = Crypto.EncodingType.ASCII;

			Crypto.EncryptString(inputString);
			retVal = Crypto.Content;
			Crypto.Clear();

			return retVal;
		}

		public static string DecryptString(String inputString)
		{
			string retVal = "";

			Crypto.EncryptionAlgorithm = Crypto.Algorithm.TripleDES;
			Crypto.Key = EncryptionKey;
			Crypto.Encoding = Crypto.EncodingType.ASCII;

			Crypto.Content = inputString;
			// Content holds the input before this call and the plaintext after it.
			Crypto.DecryptString();
			retVal = Crypto.Content;
			Crypto.Clear();

			return retVal;
		}
	}
}
