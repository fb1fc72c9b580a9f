namespace PrineMex.Utilities.Authentication
{
    /// <summary>
    /// Gets machine-to-machine access tokens from an OAuth (Auth0) token endpoint.
    /// </summary>
    public interface IAuthenticationManager
    {
        /// <summary>
        /// Client-credentials grant for the given audience.
        /// </summary>
        AuthResponse GetM2mToken(string endPoint, string clientId, string clientSecret, string audience);
    }
}
