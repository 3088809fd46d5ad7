using System.Text;
using System.Security.Cryptography;
using TobyEmden.Security.Encryption;

namespace Sytavio.ClientDbUpdater.Encryption
{
	/// <summary>
	/// Encrypts and decrypts single strings through the Crypto class, always with Rijndael, the
	/// fixed key below and base64 text.
	/// </summary>
	public class SecurityHelper
	{
        private const string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

		/// <summary>
		/// Encrypts the specific string (used to encrypt database password)
		/// </summary>
		/// <param name="inputString">string to encrypt</param>
		/// <returns></returns>
        public static string EncryptString(string inputString)
		{
			string outString="";
                        
            // Algorithm, key and encoding are set again on every call, so both methods always work
            // with matching settings.
            Crypto.EncryptionAlgorithm = Crypto.Algorithm.Rijndael;
            Crypto.Key = EncryptionKey;
            Crypto.Encoding = Crypto.EncodingType.BASE_64;

			Crypto.EncryptString(inputString);
			outString=Crypto.Content;
			Crypto.Clear();
			
			return outString;
		}

		/// <summary>
		/// Decrypts the specific single line
		/// </summary>
		/// <param name="inputString">string to decrypt</param>
		/// <returns></returns>
		public static string DecryptString(string inputString)
		{
			string outString="";
                        
            Crypto.EncryptionAlgorithm = Crypto.Algorithm.Rijndael;
            Crypto.Key = EncryptionKey;
            Crypto.Encoding = Crypto.EncodingType.BASE_64;

            // Decryption takes its input through Content and leaves the result in the same
            // property.
            Crypto.Content = inputString;
			Crypto.DecryptString();
			outString=Crypto.Content;
			Crypto.Clear();
			
			return outString;
		}
	}
}
