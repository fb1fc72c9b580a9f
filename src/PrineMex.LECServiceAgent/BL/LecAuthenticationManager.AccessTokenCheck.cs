using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL
{
    public partial class LecAuthenticationManager
    {
        /// <summary>
        /// A missing or expired M2M token is fetched anew first; true when a token valid at
        /// database time is then held. A failure to fetch one is passed on.
        /// </summary>
        public bool IsValidLecM2MAccessToken(CloudConfiguration cloudConfig)
        {
            if (cloudConfig == null)
            {
                return false;
            }

            if (!HasValidAccessToken(cloudConfig))
            {
                ProcessM2MToken(cloudConfig);
            }

            return HasValidAccessToken(cloudConfig);
        }

        private bool HasValidAccessToken(CloudConfiguration cloudConfig)
        {
            return !string.IsNullOrWhiteSpace(cloudConfig.AccessToken)
                   && (!cloudConfig.AccessTokenValidUntil.HasValue || cloudConfig.AccessTokenValidUntil.Value > _dateTimeService.GetDatabaseDateTime());
        }
    }
}
