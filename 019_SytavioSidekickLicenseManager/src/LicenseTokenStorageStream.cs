/*
 * Template for license token storage: the public ILicenseTokenStorage methods delegate to abstract
 * hooks that a subclass implements against a stream. Helpers write or read the token as text and
 * derive a file name from the product. Initialize must come first, because LicenseProduct stays
 * null until then and GetLicenseTokenFileName enumerates it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager
{
    public abstract class LicenseTokenStorageStream : ILicenseTokenStorage
    {
        private string licenseProduct;

        public LicenseTokenStorageStream()
        {
            licenseProduct = null;
        }

        #region ILicenseTokenStorage Members

        public void Initialize(string licenseProduct)
        {
            this.licenseProduct = licenseProduct;
            this.OnInitialize(licenseProduct);
        }

        protected virtual void OnInitialize(string licenseProduct)
        {
            
        }

        public void PersistLicenseToken(string licenseToken)
        {
            this.OnPersistLicenseToken(licenseToken);
        }

        public string RestoreLicenseToken()
        {
            return this.OnRestoreLicenseToken();
        }

        public void DeleteLicenseToken()
        {
            this.OnDeleteLicenseToken();
        }

        #endregion

        protected string LicenseProduct
        {
            get { return licenseProduct; }
        }

        protected void WriteLicenseToken(Stream stream, string licenseToken)
        {
            // Disposing the writer also closes the stream passed in, so callers can't reuse it
            // afterwards.
            using (TextWriter writer = new StreamWriter(stream))
            {
                writer.Write(licenseToken);
                writer.Flush();
                writer.Close();
            }
        }

        protected string ReadLicenseToken(Stream stream)
        {
            string licenseToken;
            // Reads the whole remaining stream as the token, and disposing the reader closes that
            // stream.
            using (TextReader r = new StreamReader(stream))
            {
                licenseToken = r.ReadToEnd();
                r.Close();
            }
            return licenseToken;
        }

        protected string GetLicenseTokenFileName()
        {
            // Characters the file system forbids are dropped rather than replaced, so a product
            // "A/B" yields "AB.lic".
            List<Char> invalidFilenameChars = new List<char>(Path.GetInvalidFileNameChars());

            StringBuilder licenseTokenFileName = new StringBuilder();
            char c;
            foreach (char s in LicenseProduct)
            {
                c = s;
                if (!invalidFilenameChars.Contains(c))
                {
                    licenseTokenFileName.Append(c);
                }
            }
            licenseTokenFileName.Append(".lic");
            return licenseTokenFileName.ToString();
        }

        protected abstract void OnPersistLicenseToken(string licenseToken);

        protected abstract string OnRestoreLicenseToken();

        protected abstract void OnDeleteLicenseToken();
    }
}
