using System;
using System.Diagnostics;
using Ralvorix.Scanning;
using PrineMex.Domain;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;

namespace PrineMex.Recognition
{
	/// <summary>
	/// This is an encapshulation of a helper method to replace certain in AssetCutsom properties
	/// To minimize the number parameteres to pass in
	/// </summary>
	public class AssetCustomFieldReplacer
	{
		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string _mac;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Ralvorix.Scanning.IAsset _myDevice;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly bool? _lockFlag;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string _newValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string _oldValueAsset;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string _oldValueAssetCustom;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Action<string> _setAssetCustomField;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Action<string> _setAssetField;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string _fieldName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly AssetCustom _assetCustom;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IDateTimeService _dateTimeService;

		#endregion Fields

		#region Construction

		public AssetCustomFieldReplacer(string mac, Ralvorix.Scanning.IAsset myDevice, bool? lockFlag, string newValue, string oldValueAsset, string oldValueAssetCustom, Action<string> setAssetField, Action<string> setAssetCustomField, string fieldName, AssetCustom assetCustom, IDateTimeService dateTimeService)
		{
			_mac = mac;
			_myDevice = myDevice;
			_lockFlag = lockFlag;
			_newValue = newValue;
			_oldValueAsset = oldValueAsset;
			_oldValueAssetCustom = oldValueAssetCustom;
			_setAssetCustomField = setAssetCustomField;
			_setAssetField = setAssetField;
			_fieldName = fieldName;
			_assetCustom = assetCustom;
			_dateTimeService = dateTimeService;
		}

		#endregion Construction

		#region Methods

		/// <summary>
		/// Replaces the assetcustom value with the new value when a certain value is empty on the scanning asset and the asset custom table
		/// </summary>
		public bool ReplaceWhenEmpty()
		{
			// Returns true only when the AssetCustom value was written. Filling just the Assets
			// field still returns false.
			var returnValue = false;

			// When the new value is not empty
			if (!string.IsNullOrEmpty(_newValue))
			{
				// When either the asset or the assetcustom do not have a value
				if (string.IsNullOrEmpty(_oldValueAsset) || (_assetCustom != null && string.IsNullOrEmpty(_oldValueAssetCustom)))
				{
					// When assetcustom is not null and lockflag is enabled
					if (_assetCustom != null && _lockFlag == true)
					{
						Logging.LogSection(LogSection.Recognition, LogLevel.Debug, _myDevice, "Recognition coud not change " + _fieldName + " due to lock for asset with MAC " + _mac);
					}
					else
					{
						// Each store is checked separately, so a value already present in one is
						// never overwritten when only the other is empty.
						if (string.IsNullOrEmpty(_oldValueAsset))
						{
							// Change the empty field with the new value in the Assets table
							_setAssetField(_newValue);
							Logging.LogSection(LogSection.Recognition, LogLevel.Debug, _myDevice, "Recognition changed empty " + _fieldName + " field to " + _newValue + " for asset being scanned with MAC " + _mac);
						}

						if (_assetCustom != null && string.IsNullOrEmpty(_oldValueAssetCustom))
						{
							// Change the empty field with the new value in the AssetCustom table
							_setAssetCustomField(_newValue);
							// Stamped with database time so Lastchanged stays consistent with
							// other times written to the database.
							_assetCustom.Lastchanged = _dateTimeService.GetDatabaseDateTime();
							Logging.LogSection(LogSection.Recognition, LogLevel.Debug, _myDevice, "Recognition changed empty " + _fieldName + " field to " + _newValue + " for asset custom in DB with MAC " + _mac);
							returnValue = true;
						}
					}
				}
			}

			return returnValue;
		}

		#endregion Methods
	}
}
