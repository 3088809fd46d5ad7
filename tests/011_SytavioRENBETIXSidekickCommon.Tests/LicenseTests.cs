using System;
using Sytavio.RENBETIX.Sidekick.Common;
using Xunit;

namespace Sytavio.RENBETIX.Sidekick.Common.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void TokenSerializesAndReadsBack()
        {
            var token = new LicenseToken
            {
                LicenseKeyID = Guid.NewGuid(),
                LicenseActivationID = Guid.NewGuid(),
                LicenseProduct = "Sidekick",
                LicenseNumber = "abc-123",
                UserName = "user",
                ExpirationDate = new DateTime(2030, 5, 6, 7, 8, 9, DateTimeKind.Utc),
                LicenseStatus = LicenseStatus.Valid,
                ActivationCount = 2,
                AllowedActivations = 3,
            };
            token.ActivationIdentifiers.Add(new ActivationIdentifier("MAC", "00-11-22-33-44-55"));

            // Serialize and Deserialize must use the same password.
            LicenseToken back = LicenseToken.Deserialize(LicenseToken.Serialize(token, "pw"), "pw");

            Assert.Equal(token.LicenseKeyID, back.LicenseKeyID);
            Assert.Equal(token.LicenseActivationID, back.LicenseActivationID);
            Assert.Equal("Sidekick", back.LicenseProduct);
            // The license number comes back upper-cased.
            Assert.Equal("ABC-123", back.LicenseNumber);
            Assert.Equal("user", back.UserName);
            // The date is compared after ToUniversalTime, since it may come back in local time.
            Assert.Equal(token.ExpirationDate, back.ExpirationDate.ToUniversalTime());
            Assert.Equal(LicenseStatus.Valid, back.LicenseStatus);
            Assert.Equal(new[] { 2, 3 }, new[] { back.ActivationCount, back.AllowedActivations });
            var id = Assert.Single(back.ActivationIdentifiers);
            Assert.Equal("MAC", id.IdentifierType);
            // Only the hash of the identifier's value survives the round trip, not the raw value.
            Assert.Equal(new Hasher().ComputeHash("00-11-22-33-44-55"), id.HashedValue);
        }

        [Fact]
        public void DamagedTokenIsRefused()
        {
            // Truncated XML is refused with LicenseTokenException.
            Assert.Throws<LicenseTokenException>(() => LicenseToken.Deserialize("<LicenseToken><LicenseStatus>", "pw"));
        }

        [Fact]
        public void GuidGivesNineteenDigitSidekickNumber()
        {
            var guid = new Guid(new byte[] { 0x15, 0xCD, 0x5B, 0x07, 0, 0, 0, 0, 9, 9, 9, 9, 9, 9, 9, 9 });

            string number = LicenseGenerator.GuidToLicenseNumber(guid);

            // The number is padded with zeros to nineteen digits.
            Assert.Equal("0000000000123456789", number);
            Assert.Equal(LicenseProvider.Sidekick, LicenseGenerator.GetLicenseProvider(number));
            // The providers below go with numbers of 19, 15 and 5 digits.
            Assert.Equal(LicenseProvider.NalpeironV4, LicenseGenerator.GetLicenseProvider("123456789012345"));
            Assert.Equal(LicenseProvider.Unknown, LicenseGenerator.GetLicenseProvider("12345"));
        }

        [Fact]
        public void EncryptorReadsBackOnlyWithItsKey()
        {
            string cipher = new Encryptor("key-one").EncryptString("<LicenseToken />");

            Assert.NotEqual("<LicenseToken />", cipher);
            Assert.Equal("<LicenseToken />", new Encryptor("key-one").DecryptString(cipher));
            Assert.Equal("secret", SecurityHelper.DecryptString(SecurityHelper.EncryptString("secret")));
            // A different key must fail. The exact exception type is left open.
            Assert.ThrowsAny<Exception>(() => new Encryptor("key-two").DecryptString(cipher));
        }
    }
}
