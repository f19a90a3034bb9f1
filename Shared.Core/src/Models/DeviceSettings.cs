/*
 * Abstract base for per-platform device storage. Subclasses supply a keyed byte store split into
 * User, Setting and Secured areas, plus biometric and device ID hooks, and this class layers typed
 * access on top. A single DeviceSettingEntry holds the current environment, last user, device ID
 * and biometric lock flag; it is loaded through InitializeSettings and written back as one Setting
 * entry named DeviceSettings whenever a setter leaves it dirty. Saved user records live in the
 * User area keyed by name. GetDataKey creates or imports an RSA key and signs the device ID into
 * PasswordToken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Shared.Core.Interfaces;
using System.IO;

using PCLCrypto;

namespace Shared.Core.Models
{
    public abstract class DeviceSettings
    {
        /// <summary>
        /// Selects the storage area; GetKeyPrefix maps each area to its own key prefix.
        /// </summary>
        public enum DeviceDataStoreType{
            User,
            Setting,
            Secured,       
        }
        /// <summary>
        /// In-memory form of the persisted settings; its setters mark it dirty so SaveSettings
        /// knows whether to write.
        /// </summary>
        internal class DeviceSettingEntry
        {
            /// <summary>
            /// Written first by Serialize; Deserialize replaces it with the stored value.
            /// </summary>
            private byte _version = 1;
            private string _CurrentEnvironment;
            private string _LastUser;
            private string _DeviceID;
            private bool _TouchIDLocked;
            internal string CurrentEnvironment
            {
                get
                {
                    return _CurrentEnvironment;
                }
                set
                {
                    // Dirty only when the value differs, overwriting any earlier dirty state; the
                    // outer setters save right after each assignment.
                    IsDirty = _CurrentEnvironment != value;
                    _CurrentEnvironment = value;
                }
            }
            internal string LastUser
            {
                get
                {
                    return _LastUser;
                }
                set
                {
                    IsDirty = _LastUser != value;
                    _LastUser = value;
                }
            }
            internal string DeviceID
            {
                get
                {
                    return _DeviceID;
                }
                set
                {
                    // Unlike the environment and user setters, this one and TouchIDLocked mark
                    // dirty even when the value is unchanged, so a save always follows.
                    _DeviceID = value;
                    IsDirty = true;
                }
            }
            internal bool TouchIDLocked
            {
                get
                {
                    return _TouchIDLocked;
                }
                set
                {
                    _TouchIDLocked = value;
                    IsDirty = true;
                }
            }

            internal bool IsDirty { get; private set; }
            internal void Deserialize(byte[] data)
            {
                // Null or empty data leaves the defaults in place, as on a first run with nothing
                // stored.
                if (data == null || data.Length == 0)
                    return;
                using (var stream = new MemoryStream(data))
                {
                    using (var reader = new BinaryReader(stream))
                    {
                        // Fields are read in the exact order Serialize writes them: version byte,
                        // three length-prefixed strings, then the lock flag.
                        _version = reader.ReadByte();
                        _CurrentEnvironment = reader.ReadString();
                        _LastUser = reader.ReadString();
                        _DeviceID = reader.ReadString();
                        // A stored version of 0 means no trailing flag is read, so TouchIDLocked
                        // keeps its current value.
                        if (_version > 0)
                        {
                            _TouchIDLocked = reader.ReadBoolean();
                        }
                    }
                }
                // Serialize writes null as an empty string, so blank strings are turned back into
                // null here.
                if (string.IsNullOrWhiteSpace(_CurrentEnvironment))
                {
                    _CurrentEnvironment = null;
                }
                if (string.IsNullOrWhiteSpace(_LastUser))
                {
                    _LastUser = null;
                }
                if (string.IsNullOrWhiteSpace(_DeviceID))
                {
                    _DeviceID = null;
                }
            }
            internal byte[] Serialize()
            {
                // Clears dirty state as soon as the bytes are produced, whether or not the later
                // SaveEntry succeeds.
                IsDirty = false;
                using (MemoryStream stream = new MemoryStream())
                {
                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        writer.Write(_version);
                        // Null becomes an empty string because BinaryWriter.Write(string) throws
                        // on null.
                        writer.Write(_CurrentEnvironment ?? "");
                        writer.Write(_LastUser ?? "");
                        writer.Write(_DeviceID ?? "");
                        writer.Write(_TouchIDLocked);
                        writer.Flush();
                    }
                    stream.Flush();
                    // MemoryStream.ToArray returns the bytes even though disposing the writer
                    // closed the stream.
                    return stream.ToArray();
                }
            }
        }

        public DeviceSettings()
        {
            _settings = new DeviceSettingEntry();
        }

        /// <summary>
        /// Must be set before CurrentEnvironmentDefinition is read, since its Environments list is
        /// used directly.
        /// </summary>
        public ICustomerSettings _customerSettings { get; set; }
        /// <summary>
        /// Example: when no environment matches CurrentEnvironment, such as when it is null, the
        /// one named by DefaultEnvironment is returned, and null if neither name matches.
        /// </summary>
        public EnvironmentDefinition CurrentEnvironmentDefinition
        {
            get
            {
                return _customerSettings.Environments.FirstOrDefault(x => x.Name == this.CurrentEnvironment)
                    ?? _customerSettings.Environments.FirstOrDefault(x => x.Name == _customerSettings.DefaultEnvironment);
            }
        }

        public string DeviceID
        {
            get
            {
                return _settings.DeviceID;
            }
        }
        /// <summary>
        /// Setting persists at once through SaveSettings, which writes only when the value actually
        /// changed.
        /// </summary>
        public string CurrentEnvironment
        {
            get
            {
                return _settings.CurrentEnvironment;
            }
            set
            {
                _settings.CurrentEnvironment = value;
                SaveSettings();
            }
        }
        public string LastUser
        {
            get
            {
                return _settings.LastUser;
            }
            set
            {
                _settings.LastUser = value;
                SaveSettings();
            }
        }

        /// <summary>
        /// Indicates whether this device has a biometric capable of UI prompt, will be used for displays and such
        /// does not state whether or not the feature is being used. 
        /// </summary>
        public bool HasBioMetricUI { get; protected set; }

        /// <summary>
        /// Stored flag indicating whether the biometric is locked; persisted with the device settings
        /// </summary>
        public bool IsBioMetricLocked
        {
            get { return _settings.TouchIDLocked; }
            set
            {
                _settings.TouchIDLocked = value;
                SaveSettings();
            }
        }

        public abstract BioMetricStatus BioMetricStatus { get; }

        /// <summary>
        /// The node of settings that are stored for the device.  This is the main and only thing that is serialized
        /// if this datastore is used. 
        /// </summary>
        private DeviceSettingEntry _settings;

        /// <summary>
        /// Returns the highlighted Privacy and Security text, or null if no text is defined.
        /// </summary>
        public abstract FormattedString GetTermsText();
        #region Persistence


        /// <summary>
        /// The text prompt to display for biometric
        /// </summary>
        public virtual string BiometricLabel
        {
            get
            {
                return "Fingerprint";
            }
        }

        /// <summary>
        /// The font icon glyph for the biometric
        /// </summary>
        public virtual string BioMetricIcon
        {
            get
            {
                return char.ConvertFromUtf32(0xE92F);
            }
        }

        /// <summary>
        /// Builds a simple string of usernames that have been stored in memory
        /// </summary>
        /// <param name="currentUser">if not null, the user to omit from the list</param>
        public List<string> GetSavedUserList(string currentUser)
        {
            // Null keys are skipped; example: stored users "ann" and "bob" with currentUser "bob"
            // give ["ann"], and a null currentUser returns both.
            List<string> list = new List<string>();
            List<string> userKeyList = GetKeyList(DeviceDataStoreType.User);
            if (userKeyList != null)
            {
                for (int c = 0; c < userKeyList.Count; c++)
                {
                    if (userKeyList[c] != null)
                    {
                        if (currentUser == null || currentUser != userKeyList[c])
                        {
                            list.Add(userKeyList[c]);
                        }
                    }

                }
            }
            return list;
        }
        public SavedUserRecord GetSavedUser(string name)
        {
            // No prompt text is passed for the User area; a missing or empty entry gives null
            // instead of a record.
            var data = GetEntry(name, DeviceDataStoreType.User, null);
            if (data != null && data.Length > 0)
                return new SavedUserRecord(data);
            else
                return null;
        }

        public bool StoreSavedUser(SavedUserRecord userRecord)
        {
            // Records without a name are refused, since the name is the storage key.
            if (userRecord == null || userRecord.Name == null)
            {
                return false;
            }
            return SaveEntry(userRecord.Name, userRecord.Serialize(), DeviceDataStoreType.User);
        }

        public bool RemoveSavedUser(string name)
        {
            return RemoveEntry(name, DeviceDataStoreType.User);
        }

        /// <summary>
        /// Runs the platform cleanup, turns off the biometric flag on each saved user that has it,
        /// then awaits the session's RemoveBiometricDevice; as async void it cannot be awaited by
        /// callers.
        /// </summary>
        public async void RemoveBioMetric()
        {
            RemoveBioMetricCustom();

            // Passing null keeps every saved user in the list.
            List<string> userKeyList = GetSavedUserList(null);

            for (int c = 0; c < userKeyList.Count; c++)
            {
                SavedUserRecord savedUser = GetSavedUser(userKeyList[c]);
                if (savedUser != null && savedUser.UsingBioMetric)
                {
                    savedUser.UsingBioMetric = false;
                    StoreSavedUser(savedUser);
                }
            }
            await App.Current.Session.RemoveBiometricDevice();
        }

        /// <summary>
        /// Generates the ID only once, and the DeviceID setter marks the entry dirty so
        /// SaveSettings writes it; later calls leave the stored ID untouched.
        /// </summary>
        public void InitDeviceID()
        {
            if (_settings.DeviceID != null)
                return; // Device already has ID
            _settings.DeviceID = GetDeviceID();
            SaveSettings();
        }

        #endregion
        #region Abstract Methods (Must be implemented)


        protected abstract List<string> GetKeyList(DeviceDataStoreType storeType);
        public abstract byte[] GetEntry(string name, DeviceDataStoreType storeType, string securePromptText);
        public abstract bool SaveEntry(string name, byte[] dataToStore, DeviceDataStoreType storeType);
        public abstract bool RemoveEntry(string name, DeviceDataStoreType storeType);
        protected abstract void RemoveBioMetricCustom();
        public abstract void VerifyBiometric(string reasonText, AuthenticateBioCallback callBack);
        public abstract void AuthenticateBiometric(string reasonText, AuthenticateBioCallback callBack);
        public abstract void CancelAuthenticateBioMetric();
        protected abstract string GetDeviceID();
        #endregion

        #region Inheriting Utility functions
        protected const string SETTINGS_NAME = "DeviceSettings";
        /// <summary>
        /// Example: User with a separator gives "u_", Secured without one gives "d"; any other
        /// value gives an empty prefix.
        /// </summary>
        protected string GetKeyPrefix(DeviceDataStoreType storeType, bool addSeparator)
        {
            switch (storeType)
            {
                case DeviceDataStoreType.Secured:
                    return "d" + (addSeparator ? "_" : "");
                case DeviceDataStoreType.Setting:
                    return "s" + (addSeparator ? "_" : "");
                case DeviceDataStoreType.User:
                    return "u" + (addSeparator ? "_" : "");
                default:
                    return "";
            }
        }
        /// <summary>
        /// Writes the whole entry as one Setting record named by SETTINGS_NAME; the SaveEntry
        /// result is ignored.
        /// </summary>
        private void SaveSettings()
        {
            if (_settings.IsDirty)
            {
                SaveEntry(SETTINGS_NAME, _settings.Serialize(), DeviceDataStoreType.Setting);
            }
        }

        /// <summary>
        /// This is called after a read is performed on all the entries in this storage mechanism.
        /// </summary>
        protected void InitializeSettings(Byte[] data)
        {
            // Must run before the properties are read if they are to reflect stored values.
            _settings.Deserialize(data);
        }
        /// <summary>
        /// Set only by GetDataKey on its public-key path and exposed to subclasses through
        /// PasswordToken.
        /// </summary>
        private Byte[] _passwordToken;
        /// <summary>
        /// Two modes: with no data and isPublic false it creates a new 1024-bit RSA key pair and
        /// returns its PKCS#1 private key blob; with that blob and isPublic true it imports the
        /// pair, signs the serialized DeviceID into PasswordToken and returns the public key blob.
        /// Any other combination returns null.
        /// </summary>
        protected Byte[] GetDataKey(Byte[] data, bool isPublic)
        {
            var algProv = WinRTCrypto.AsymmetricKeyAlgorithmProvider.OpenAlgorithm(AsymmetricAlgorithm.RsaSignPkcs1Sha512);
            if (data == null && !isPublic)
            {
                //create private key
                var key = algProv.CreateKeyPair(1024);
                return key.Export(CryptographicPrivateKeyBlobType.Pkcs1RsaPrivateKey); // taking the private key out and exporting it          
            }
            if (data != null & isPublic)
            {
                ICryptographicKey key = algProv.ImportKeyPair(data, CryptographicPrivateKeyBlobType.Pkcs1RsaPrivateKey); // data is the private key

                using (var stream = new MemoryStream())
                {
                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        // BinaryWriter adds a length prefix before the UTF-8 text, so those are
                        // the signed bytes; DeviceID must not be null here, since Write(string)
                        // throws on null, so InitDeviceID should run first.
                        writer.Write(DeviceID);
                        writer.Flush();
                    }
                    stream.Flush();
                    // RSA PKCS#1 v1.5 signature with SHA-512 over those bytes, as set by the
                    // algorithm opened above.
                    _passwordToken = WinRTCrypto.CryptographicEngine.Sign(key, stream.ToArray());
                }
                return key.ExportPublicKey(CryptographicPublicKeyBlobType.Capi1PublicKey); //exporting the public key

            }

            return null;
        }
        protected Byte[] PasswordToken { get { return _passwordToken; } }


        #endregion
    }
}
