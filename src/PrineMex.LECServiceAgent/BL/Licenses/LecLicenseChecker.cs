/*
 * Checks license tokens as RSA-signed JWTs against a public key, and fetches a secret from AWS
 * Secrets Manager. IsLicenseTokenValid builds the verification key from PEM text carried in its
 * secret argument. GetSecretValue reads region, credentials and secret name from the remote
 * configuration cache and falls back to AwsSettings.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security;
using System.Security.Cryptography;
using Amazon;
using Amazon.S3.Model;
using Amazon.SecretsManager;
using Amazon.SecretsManager.Model;
using Amazon.Util;
using PrineMex.BL;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.Utilities.Strings;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Constants = PrineMex.LECServiceAgent.Constants;

namespace PrineMex.LECServiceAgent.BL.Licenses;

public class LecLicenseChecker : ILecLicenseChecker
{
    private readonly IScanConfig _scanConfig;

    public LecLicenseChecker(IScanConfig scanConfig)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
    }

    /// <summary>
    /// The text returned by StringHelpers.DecodeBase64String has its PEM BEGIN and END lines
    /// stripped. The remaining Base64 body is decoded, and Convert.FromBase64String ignores the
    /// line breaks. BouncyCastle parses it as a public key, and a non-RSA key fails the cast.
    /// </summary>
    public bool IsLicenseTokenValid(string token, string secret)
    {
        var publicKeyParams = (RsaKeyParameters)PublicKeyFactory.CreateKey(
            Convert.FromBase64String(StringHelpers.DecodeBase64String(secret).Replace("-----BEGIN PUBLIC KEY-----", string.Empty).Replace("-----END PUBLIC KEY-----", string.Empty)));

        // Modulus and exponent are taken as unsigned big-endian bytes, the form RSAParameters
        // expects.
        var parameters = new RSAParameters
        {
            Modulus = publicKeyParams.Modulus.ToByteArrayUnsigned(),
            Exponent = publicKeyParams.Exponent.ToByteArrayUnsigned(),
        };
        var rsa = new RSACryptoServiceProvider();
        rsa.ImportParameters(parameters);

        // Issuer and audience are not checked; the signature is, along with the lifetime by the
        // handler's defaults.
        var validationParameters = new TokenValidationParameters
        {
            ValidateIssuer = false,
            ValidateAudience = false,
            IssuerSigningKey = new RsaSecurityKey(parameters),
        };

        SecurityToken securityToken;

        // ValidateToken throws when validation fails, so the method returns true on success and
        // otherwise propagates the exception instead of returning false.
        new JwtSecurityTokenHandler().ValidateToken(token, validationParameters, out securityToken);
        return securityToken != null;
    }

    public GetSecretValueResponse GetSecretValue()
    {
        Dictionary<string, string> configValues = this._scanConfig.RemoteConfigurationCache.GetLecRemoteConfigSettingsByNames(new List<string>
        {
            "AwsRegion",
            "AwsSqsAccessKey",
            "AwsSqsSecretKey",
            "JwtPublicKeyLocation",
        });

        // A key absent from the cache falls back to AwsSettings; for the region and the secret
        // name a present key is used even when its value is null, while for the two credentials a
        // null value also falls back.
        string region = configValues.ContainsKey("AwsRegion") ? configValues["AwsRegion"] : AwsSettings.AwsRegion;

        SecureString accessKey = configValues.ContainsKey("AwsSqsAccessKey")
            ? configValues["AwsSqsAccessKey"] != null
                ? MyStrings.StringToSecureString(configValues["AwsSqsAccessKey"])
                : AwsSettings.AwsSqsAccessKey
            : AwsSettings.AwsSqsAccessKey;

        SecureString secretKey = configValues.ContainsKey("AwsSqsSecretKey")
            ? configValues["AwsSqsSecretKey"] != null
                ? MyStrings.StringToSecureString(configValues["AwsSqsSecretKey"])
                : AwsSettings.AwsSqsSecretKey
            : AwsSettings.AwsSqsSecretKey;

        string secretName = configValues.ContainsKey("JwtPublicKeyLocation") ? configValues["JwtPublicKeyLocation"] : AwsSettings.JwtPublicKeyLocation;

        // GetBySystemName expects a region code such as eu-west-1.
        var config = new AmazonSecretsManagerConfig { RegionEndpoint = RegionEndpoint.GetBySystemName(region) };

        using var client = new AmazonSecretsManagerClient(MyStrings.SecureStringToString(accessKey), MyStrings.SecureStringToString(secretKey), config);

        // Asks for the AWSCURRENT stage of the secret; reading Result blocks until AWS answers,
        // and a failure surfaces wrapped in an AggregateException.
        var request = new GetSecretValueRequest
        {
            SecretId = secretName,
            VersionStage = "AWSCURRENT" // VersionStage defaults to AWSCURRENT if unspecified.
        };

        return client.GetSecretValueAsync(request).Result;
    }
}
