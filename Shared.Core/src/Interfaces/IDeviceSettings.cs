/*
 * Declares the device store for named byte-array entries, saved-user records and the biometric
 * sign-in state, plus the selected environment and the last user.
 */
using System.Collections.Generic;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Interfaces
{
	public interface IDeviceSettings
	{
	    EnvironmentDefinition CurrentEnvironmentDefinition { get; }
	    string CurrentEnvironment { get; set; }
	    string DeviceID { get; }

        /// <summary>
        /// Entries are raw bytes keyed by name within a store type nested in DeviceSettings;
        /// securePromptText defaults to null. SaveEntry and RemoveEntry report success as a bool.
        /// </summary>
        byte[] GetEntry(string name, DeviceSettings.DeviceDataStoreType storeType, string securePromptText = null);

        bool SaveEntry(string name, byte[] dataToStore, DeviceSettings.DeviceDataStoreType storeType);

        bool RemoveEntry(string name, DeviceSettings.DeviceDataStoreType storeType);

        BioMetricStatus BioMetricStatus { get; }

        List<string> GetSavedUserList(string currentUser = null);

        string LastUser { get; set; }

        string BiometricLabel { get; }

        string BioMetricIcon { get; }

        void RemoveBioMetric();

        bool HasBioMetricUI { get; }

        /// <summary>
        /// The outcome arrives through the callback, as an AuthenticationResult and two byte
        /// arrays, not as a return value.
        /// </summary>
        void AuthenticateBiometric(string reasonText, AuthenticateBioCallback callBack);

        void CancelAuthenticateBioMetric();

        bool IsBioMetricLocked { get; set; }
        SavedUserRecord GetSavedUser(string name);

        FormattedString GetTermsText();

        bool StoreSavedUser(SavedUserRecord userRecord);
        bool RemoveSavedUser(string name);
    }
}
