/*
 * Wraps either a .NET symmetric cipher or, when no cipher object exists, a keyed byte-substitution
 * scheme, behind string, string-array, buffer and file encrypt/decrypt calls that produce and
 * consume base64 text. Every constructor ends in Initialize, which either derives the cipher's Key
 * and IV from a key string or builds the scramble lookup tables. Whether mobjCryptoService is null
 * decides which branch each later encrypt or decrypt call takes. Constructors that take a key
 * first run the default-key setup through the chained constructor, then re-initialize with the
 * given key. Text is converted through ASCII in both directions.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Sytavio.ClientDbUpdater.Encryption
{
    public class SymmCrypto
    {
        /// <summary>
        /// When null (Scramble provider, or a null provider passed in), every operation uses the
        /// scramble vectors instead of a cipher.
        /// </summary>
        private SymmetricAlgorithm mobjCryptoService;

        /// <summary>
        /// Key applied by the single-argument constructors; the two-argument constructors overwrite
        /// its effect by calling Initialize again.
        /// </summary>
        private string defaultKey = "DEFAULT_KEY_PLACEHOLDER";

        /// <summary>
        /// The base SymmCryptoEnum encryption class.
        /// </summary>
        public SymmCrypto(SymmProvEnum netSelected)
        {

            // An enum value not listed here also leaves the service null, so such an instance
            // falls back to scrambling.
            switch(netSelected)
            {
                case SymmProvEnum.DES:
                    mobjCryptoService = new DESCryptoServiceProvider();
                    break;
                case SymmProvEnum.RC2:
                    mobjCryptoService = new RC2CryptoServiceProvider();
                    break;
                case SymmProvEnum.Rijndael:
                    mobjCryptoService = new RijndaelManaged();
                    break;
                case SymmProvEnum.Scramble:
                    // key-based scrambling is used in this case, no cipher is instantiated
                    break;
            }

            // Must come after the switch, because Initialize checks mobjCryptoService to choose
            // between cipher setup and scramble tables.
            Initialize(defaultKey);
        }

        /// <summary>
        /// Initializas the base Symmetric algorithm class
        /// with a specific provider.
        /// </summary>
        public SymmCrypto(SymmetricAlgorithm serviceProvider)
        {
            mobjCryptoService = serviceProvider;
            Initialize(defaultKey);
        }


        /// <summary>
        /// The overloaded SymmCryptoEnum engryption class. This overload allows
        /// you to specify the IV and Key values.
        /// </summary>
        /// <remarks>If the IV (< i>Initialization Vector</ i>) is not set before
        /// calling <c>Decrypt</c> then the same <c>IV</c> used for encryption will
        /// be used for decryption.
        /// </remarks>
        public SymmCrypto(SymmProvEnum netSelected, string key):this(netSelected)
        {
            // Runs after the chained constructor's default-key Initialize, replacing the Key and
            // IV (or scramble tables) with ones derived from key.
            Initialize(key);            
        }

        public SymmCrypto(SymmetricAlgorithm serviceProvider, string Key):this(serviceProvider)
        {
            Initialize(Key);
        }
        
        /// <summary>
        /// Used to obtain the size (in bits) of the key used for the desired
        /// encryption type returned within the byte array.
        /// </summary>
        private byte[] GetLegalKey(string encryptionKey)
        {
            string sTemp = encryptionKey;

            if( mobjCryptoService.LegalKeySizes.Length > 0 )
            {
                // Only the first KeySizes entry is consulted; chars times 8 gives bits because
                // each ASCII char becomes one byte. Example for Rijndael (Min 128, Max 256, Skip
                // 64) with a 20-char key: 160 bits falls into the else branch, the loop goes 128
                // to 192 and stops since 256 is not below Max, so 24 bytes are used.
                int keySize = (encryptionKey.Length * 8);

                //key sizes are in bits
                if( keySize <= mobjCryptoService.LegalKeySizes[0].MinSize )
                {
                    keySize = mobjCryptoService.LegalKeySizes[0].MinSize;
                }
                else if( keySize >= mobjCryptoService.LegalKeySizes[0].MaxSize ||
                         mobjCryptoService.LegalKeySizes[0].SkipSize == 0 )
                {
                    keySize = mobjCryptoService.LegalKeySizes[0].MaxSize;
                }
                else
                {
                    keySize = mobjCryptoService.LegalKeySizes[0].MinSize;
                    while( keySize + mobjCryptoService.LegalKeySizes[0].SkipSize <
                             mobjCryptoService.LegalKeySizes[0].MaxSize )
                    {
                        keySize += mobjCryptoService.LegalKeySizes[0].SkipSize;
                    }
                }

                // Difference in bytes: positive pads the key with spaces, negative truncates it,
                // zero keeps it as is. In the 20-char example, 24 - 20 = 4 spaces are added.
                int diff = (keySize / 8) - encryptionKey.Length;
                
                if( diff > 0 )
                {
                    sTemp = encryptionKey.PadRight((keySize / 8),' ');
                }
                else if( diff < 0)
                {
                    sTemp = encryptionKey.Substring(0,(keySize/8));
                }

            }            

            // If the provider reports no legal key sizes, the key is used at its own length;
            // non-ASCII chars are encoded as '?'.
            return System.Text.Encoding.ASCII.GetBytes(sTemp);
        }
        
        public void Initialize(string newKey)
        {
            if( mobjCryptoService != null )
            {
                
                // Key is set first because the IV below is built from these same bytes.
                byte[] bytTemp = GetLegalKey(newKey);
                
                mobjCryptoService.Key = bytTemp;
                
                byte[] bytIV;
                
                bytIV = new byte[(mobjCryptoService.BlockSize / 8)];
                
                // The IV takes the first block-size bytes of the key, or the whole key when it is
                // no longer than a block, leaving the rest zero. Example: Rijndael's 16-byte block
                // with a 24-byte key copies key bytes 0 to 15.
                if( bytIV.Length < mobjCryptoService.Key.Length )
                {
                    Array.Copy(bytTemp,bytIV,bytIV.Length);
                }
                else
                {
                    Array.Copy(bytTemp,bytIV,bytTemp.Length);
                }

                // Inverting the first byte, then XOR-chaining each byte with its already-changed
                // predecessor, makes the IV a fixed function of the key, so the same key
                // reproduces the same IV for decryption.
                bytIV[0] = (byte)~bytIV[0];

                for(int i = 1; i < bytIV.Length; )
                {
                    bytIV[i] = (byte)(bytIV[i - 1]^bytIV[i]);
                    i++;
                }
                
                mobjCryptoService.IV = bytIV;
                
            }
            else // we're using a scrambling cipher
            {
                ScrambleVectorInit(newKey);                
            }
        }

        private int[] scrambleVector;
        private int[] unscrambleVector; // reverse map of scrambleVector
        /// <summary>
        /// Seeds Random with the sum of the key's ASCII codes, so any key with the same code sum
        /// yields the same tables. For each byte value src it draws an offset j and a target dest =
        /// (src + j) % 256. scrambleVector[src] stores the offset to add, and
        /// unscrambleVector[dest] stores the same offset to subtract. Example: src 65, j 10 gives
        /// dest 75; decrypting 75 subtracts 10 to get 65.
        /// </summary>
        public void ScrambleVectorInit(string scrambleKey)
        {
            /*
             * use a predictable random number generator 
             * sequence to created predictable vectors 
             */
            scrambleVector = new int[256];
            unscrambleVector = new int[256];
            byte[] ascii = Encoding.ASCII.GetBytes(scrambleKey);
            int randKey = 0;
            for (int i = 0; i < ascii.Length; i++)
            {
                randKey += (int)ascii[i];
            }
            Random rand = new Random(randKey);
            bool[] filled = new bool[256];
            int j;
            int dest;
            int src = 0;
            while (src < 256)
            {
                j = rand.Next(0, 256);
                dest = (src + j) % 256;
                // A taken target is redrawn without advancing src, so targets form a permutation
                // of 0 to 255 and the mapping can be reversed; late slots may need many draws.
                if (filled[dest])
                    continue; // prevent duplicates by using a flag
                scrambleVector[src] = j;
                unscrambleVector[dest] = j;
                filled[dest] = true;
                src ++;
            }
        }

        /// <summary>
        /// Encrypts the given input buffer and returns a base64-encoded string
        /// </summary>
        public string EncryptBuffer(byte[] inputBuffer)
        {
            // Null or empty input yields an empty string, not ciphertext.
            if( inputBuffer == null || inputBuffer.Length == 0)
                return "";
            
            if (mobjCryptoService != null)
            {
                MemoryStream memStream = new MemoryStream();

                // A fresh encryptor is created per call from the current Key and IV.
                ICryptoTransform encryptor = mobjCryptoService.CreateEncryptor();


                CryptoStream cryptStream = new CryptoStream(memStream, encryptor, CryptoStreamMode.Write);

                cryptStream.Write(inputBuffer, 0, inputBuffer.Length);

                // Writes the padded final block into memStream so the full ciphertext is present
                // before it is read.
                cryptStream.FlushFinalBlock();


                int blockSize = mobjCryptoService.BlockSize / 8;
                // GetBuffer may return a longer backing array, so the length is computed
                // explicitly: whole blocks plus one padding block, as PKCS7 padding produces.
                // Example with 16-byte blocks: 20 bytes gives 20 - 4 + 16 = 32; 32 bytes gives 32
                // - 0 + 16 = 48.
                int encLength = inputBuffer.Length - inputBuffer.Length%blockSize + blockSize;
                string encString = Convert.ToBase64String(memStream.GetBuffer(), 0, encLength);
                return encString;
            }
            else
            {
                byte[] outputBuffer = new byte[inputBuffer.Length];
                for (int i = 0; i < outputBuffer.Length; ++i )
                {
                    // One-to-one byte substitution; the output has the same length as the input,
                    // with no padding.
                    outputBuffer[i] = (byte)((inputBuffer[i] + scrambleVector[inputBuffer[i]]) % 256);
                }
                return Convert.ToBase64String(outputBuffer, 0, outputBuffer.Length);
            }

        }

        
        public string EncryptString(string clearString)
        {            
            // Null or empty is returned unchanged, so null stays null here, unlike EncryptBuffer.
            if(String.IsNullOrEmpty(clearString))
                return clearString;
            
            // Non-ASCII chars become '?' before encryption and do not round-trip.
            byte[] inputBytes = Encoding.ASCII.GetBytes(clearString);
            
            return EncryptBuffer(inputBytes);
        }
        
        /// <summary>
        /// Encrypts an array of plain text strings.
        /// </summary>
        /// <param name="sourceLines">plain strings to encrypt</param>
        /// <returns>Returns an array of encrypted base64-encoded strings</returns>
        public string[] EncryptStrings(string[] sourceLines)
        {
            string[] returnLines = new string[sourceLines.Length];
            for (int i = 0; i < sourceLines.Length; i++)
            {
                // Each line is encrypted independently; null or empty entries pass through
                // unchanged.
                returnLines[i] = EncryptString(sourceLines[i]);
            }
            return returnLines;
        }

        public void EncryptFile(string sourceFile, string targetFile)
        {
            byte[] inputBuffer = File.ReadAllBytes(sourceFile);
            string encryptedString = EncryptBuffer(inputBuffer);
            // The output is base64 text, so ASCII is sufficient, and DecryptFile reads it back the
            // same way.
            File.WriteAllText(targetFile, encryptedString, System.Text.Encoding.ASCII);
        }

        /// <summary>
        /// Decrypts the given base64-encoded string.
        /// </summary> 
        /// <param name="cryptString"></param>
        /// <returns></returns>
        public string DecryptString(string cryptString)
        {
            
            if(String.IsNullOrEmpty(cryptString))
                return cryptString;

            // Both branches expect base64; malformed input throws FormatException here.
            byte[] dataBuffer = Convert.FromBase64String(cryptString);

            
            if (mobjCryptoService != null)
            {
                MemoryStream memoryStream = new MemoryStream(dataBuffer, 0, dataBuffer.Length);
                
                                
                // Uses the current Key and IV, so the instance must have been initialized with the
                // key used to encrypt.
                ICryptoTransform transform = mobjCryptoService.CreateDecryptor();

                
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read);
                
                
                StreamReader reader = new StreamReader(cryptoStream, Encoding.ASCII);
                // Reading to the end drains the CryptoStream, which removes the padding added on
                // encryption.
                return reader.ReadToEnd();
            }
            else
            {
                
                byte[] outputBuffer = new byte[dataBuffer.Length];
                
                for (int i = 0; i < outputBuffer.Length; i++)
                {
                    // Subtracting the offset stored for the encrypted value undoes the addition;
                    // adding 256 restores the mod-256 wrap. Example: src 250, j 10 gives dest 4,
                    // and 4 - 10 = -6 becomes 250.
                    int j = dataBuffer[i] - unscrambleVector[dataBuffer[i]];
                    if (j < 0) j += 256; // <-- prevent overflows
                    outputBuffer[i] = (byte)j;
                }
                
                // convert it back to strings
                char[] cout = new char[Encoding.ASCII.GetCharCount(outputBuffer, 0, outputBuffer.Length)];
                // Bytes above 127 decode as '?'.
                Encoding.ASCII.GetChars(outputBuffer, 0, outputBuffer.Length, cout, 0);
                string result = new string(cout);
                    
                return result;
                       
            }
        }

        public string[] DecryptStrings(string[] sourceLines)
        {
            string[] returnLines = new string[sourceLines.Length];
            
            for( int i = 0; i < sourceLines.Length; i ++ )
            {
                returnLines[i] = DecryptString(sourceLines[i]);
            }

            return returnLines;
        }

        public void DecryptFile(string sourceFile, string targetFile)
        {
            // The whole file is decrypted as a single base64 string.
            string cryptString = File.ReadAllText(sourceFile, Encoding.ASCII);

            string clearString = DecryptString(cryptString);

            File.WriteAllText(targetFile, clearString, Encoding.ASCII);
        }

        #region Symmetric Algorithm Enumerations
        
        /// <summary>
        /// This enumeration describes the relevant classes
        /// available within the .NET framework that are
        /// derived from the System.Security.Cryptography 
        /// SymmetricAlgorithm type.
        /// </summary>
        public enum SymmProvEnum:int
        {
            /// <summary>
            /// DESCryptoServiceProvider 
            /// Data Encryption Standard (DES). 
            /// </summary>
            DES = 0,
            /// <summary>
            /// RC2CryptoServiceProvider
            /// Rivest’s Cipher Algorithm version 2 (RC2). 
            /// </summary>            
            RC2,
            /// <summary>
            /// RijndaelManaged
            /// Rijndael. 
            /// </summary> 
            Rijndael,
            
            /// <summary>
            /// Key-based string scrambling
            /// </summary>
            
            Scramble,

            
        }


        #endregion

    }

}
