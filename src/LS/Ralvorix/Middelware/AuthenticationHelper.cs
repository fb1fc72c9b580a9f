namespace Ralvorix.Middelware
{
    /// <summary>
    /// Whether a user may use a licensed feature of the console.
    /// </summary>
    public static class AuthenticationHelper
    {
        /// <summary>
        /// Licensed features (e.g. MIB import, OID explorer) need a licence that opens the
        /// licensed features and a user who may configure scanning.
        /// </summary>
        public static bool UserIsAllowedToUseFeature(LSUser user, string feature)
        {
            var license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
            return license != null && license.HasAccessToFeatures() && user.User.IsInRole(LS.Enums.Permission.ConfigureAdvancedScanning);
        }
    }
}
