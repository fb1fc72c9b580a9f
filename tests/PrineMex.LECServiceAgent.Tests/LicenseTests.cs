using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.BL.Licenses;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.Utilities;
using Xunit;

namespace PrineMex.LECServiceAgent.Tests
{
    public class LicenseTests
    {
        private static AsymmetricCipherKeyPair NewKeyPair()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            return generator.GenerateKeyPair();
        }

        [Fact]
        public void TokenSignedWithAnotherKeyIsRefused()
        {
            var signer = NewKeyPair();
            var token = new JwtSecurityTokenHandler().CreateEncodedJwt(new SecurityTokenDescriptor
            {
                Expires = DateTime.UtcNow.AddHours(1),
                SigningCredentials = new SigningCredentials(new RsaSecurityKey(DotNetUtilities.ToRSAParameters((RsaPrivateCrtKeyParameters)signer.Private)), SecurityAlgorithms.RsaSha256)
            });
            string publicKeyPem = "-----BEGIN PUBLIC KEY-----" + Convert.ToBase64String(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(NewKeyPair().Public).GetDerEncoded()) + "-----END PUBLIC KEY-----";

            var checker = new LecLicenseChecker(new Fake<IScanConfig>().Object);

            Assert.ThrowsAny<SecurityTokenException>(() => checker.IsLicenseTokenValid(token, Convert.ToBase64String(Encoding.UTF8.GetBytes(publicKeyPem))));
        }

        [Fact]
        public void LicenceStatusIsNeverValidWhenTheKeyStoreCannotBeReached()
        {
            var scanConfig = new Fake<IScanConfig>()
                .On("get_RemoteConfigurationCache", a => FormatterServices.GetUninitializedObject(typeof(RemoteConfigurationCache)));
            var manager = new LecLicenseManager(new Fake<ICloudConfigurationRepository>().Object, new Fake<IDbContextFactory>().Object,
                new Fake<IDateTimeService>().Object, new Fake<IEnterpriseServiceAgent>().Object, new LecLicenseChecker(scanConfig.Object));

            Assert.Throws<WebException>(() => manager.FetchLicenseTokenStatus(new CloudConfiguration { LicenseToken = "a.b.c" }));
        }
    }
}
