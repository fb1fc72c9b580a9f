/*
 * Contract for managing the license token that gates cloud pushes. It covers checking token status
 * and expiry, requesting or storing a new token, switching cloud pushing off or on, and an event
 * for manager state changes.
 */
using System;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Enums;

namespace PrineMex.LECServiceAgent.Interfaces.IBL.Licenses
{
	public interface ILecLicenseManager
	{
		event EventHandler<ChangeManagerStateEventArgs> ChangeManagerState;

		bool HasLicenseTokenBeenRefreshed { get; set; }

		LicenseTokenStatus FetchLicenseTokenStatus(CloudConfiguration cloudConfiguration);

		bool IsLicenseTokenEmptyOrAboutToExpire(string token);

		void RequestNewLicenseToken(CloudConfiguration cloudConfig, bool isRefresh = false);

		void DisablePushToCloud(CloudConfiguration cloudConfig, string message,
													bool licenseTokenError = false, RefreshTokenStatus? refreshTokenStatus = null);

		void EnablePushToCloud(CloudConfiguration cloudConfig);

		void UpdateLicenseToken(CloudConfiguration cloudConfig, string token);
	}
}
