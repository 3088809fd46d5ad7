using System;
using System.Collections.Generic;
using System.IO;
using Sytavio.RENBETIX.Sidekick.Common;
using Sytavio.Sidekick.LicenseManager;
using Xunit;

namespace Sytavio.Sidekick.LicenseManager.Tests
{
    public class AuthorizerTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own token file, deleted in Dispose.
        /// </summary>
        private readonly string tokenFile = Path.Combine(Path.GetTempPath(), "authorizer-" + Guid.NewGuid() + ".lic");

        public void Dispose()
        {
            File.Delete(tokenFile);
        }

        private Authorizer NewAuthorizer()
        {
            return new Authorizer { LicenseTokenStorage = new LicenseTokenStorageFile(tokenFile) };
        }

        [Fact]
        public void WithoutStoredTokenTheLicenceIsRefused()
        {
            Authorizer authorizer = NewAuthorizer();

            Assert.False(authorizer.IsLicensed);
            // With nothing stored, any license number is Invalid.
            Assert.Equal(LicenseStatus.Invalid, authorizer.CheckLocalLicense("1234567890123456789"));
            // LicenseNumber throws rather than returning a value when not licensed.
            Assert.Throws<NotLicensedException>(() => authorizer.LicenseNumber);
        }

        // This machine, as the finders see it: six traits, of which the stored token shares three,
        // one fewer than the four the default rule needs.
        private class FixedFinder : IIdentifierFinder
        {
            public FixedFinder(string name, string value) { Name = name; Value = value; }
            public string Name { get; private set; }
            public string Value { get; private set; }
            public IList<ActivationIdentifier> GetIdentifiers()
            {
                return new List<ActivationIdentifier> { new ActivationIdentifier(Name, Value) };
            }
        }

        [Fact]
        public void TokenOfOtherHardwareIsRefusedByTheIdentifierMatch()
        {
            string[] traits = { "Mac", "Disk", "Cpu", "Bios", "Board", "OsInstall" };
            Guid key = Guid.NewGuid();
            LicenseToken token = new LicenseToken
            {
                LicenseProduct = "Sidekick",
                LicenseKeyID = key,
                LicenseNumber = LicenseGenerator.GuidToLicenseNumber(key),
                LicenseStatus = LicenseStatus.Valid,
            };
            for (int i = 0; i < traits.Length; i++)
            {
                token.ActivationIdentifiers.Add(new ActivationIdentifier(traits[i], i < 3 ? "this-" + traits[i] : "other-" + traits[i]));
            }
            ILicenseTokenStorage storage = new LicenseTokenStorageFile(tokenFile);
            storage.Initialize("Sidekick");
            // The token is stored serialized, in the same file the authorizer reads.
            storage.PersistLicenseToken(LicenseToken.Serialize(token, "YOUR-TOKEN-PASSPHRASE"));

            Authorizer authorizer = NewAuthorizer();
            // The default finders are replaced, so the traits this machine reports are fixed.
            authorizer.IdentifierFinders.Clear();
            foreach (string trait in traits)
            {
                authorizer.IdentifierFinders.Add(new FixedFinder(trait, "this-" + trait));
            }

            Assert.False(authorizer.IsLicensed);
            // Product, number and status are all valid, so the refusal comes from the identifier
            // match alone.
            Assert.Equal(LicenseStatus.Invalid, authorizer.CheckLocalLicense(token.LicenseNumber));
        }
    }
}
