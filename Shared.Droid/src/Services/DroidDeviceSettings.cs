using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;

[assembly: Dependency(typeof(Shared.Droid.Services.DroidDeviceSettings))]

namespace Shared.Droid.Services
{
	/// <summary>
	/// Device settings kept in the app's private storage: one file in the app's files directory that
	/// maps each entry ("u_name", "s_name", "d_name" by store) to its bytes. This device has no
	/// biometric sensor.
	/// </summary>
	public class DroidDeviceSettings : DeviceSettings, IDeviceSettings
	{
		private const string StoreFileName = "device_settings.json";
		private readonly object _lock = new object();
		private readonly string _storePath;
		private Dictionary<string, byte[]> _entries;

		public DroidDeviceSettings()
		{
			_storePath = Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, StoreFileName);
			_entries = File.Exists(_storePath)
				? JsonConvert.DeserializeObject<Dictionary<string, byte[]>>(File.ReadAllText(_storePath)) ?? new Dictionary<string, byte[]>()
				: new Dictionary<string, byte[]>();
			HasBioMetricUI = false;

			InitializeSettings(GetEntry(SETTINGS_NAME, DeviceDataStoreType.Setting, null));
		}

		public override BioMetricStatus BioMetricStatus => BioMetricStatus.NotSupported;

		/// <summary>
		/// No privacy and security text is defined for this platform.
		/// </summary>
		public override FormattedString GetTermsText()
		{
			return null;
		}

		protected override List<string> GetKeyList(DeviceDataStoreType storeType)
		{
			var prefix = GetKeyPrefix(storeType, true);
			lock (_lock)
			{
				return _entries.Keys.Where(k => k.StartsWith(prefix, StringComparison.Ordinal)).Select(k => k.Substring(prefix.Length)).ToList();
			}
		}

		public override byte[] GetEntry(string name, DeviceDataStoreType storeType, string securePromptText)
		{
			lock (_lock)
			{
				return _entries.TryGetValue(GetKeyPrefix(storeType, true) + name, out var data) ? data : null;
			}
		}

		public override bool SaveEntry(string name, byte[] dataToStore, DeviceDataStoreType storeType)
		{
			lock (_lock)
			{
				_entries[GetKeyPrefix(storeType, true) + name] = dataToStore;
				return Save();
			}
		}

		public override bool RemoveEntry(string name, DeviceDataStoreType storeType)
		{
			lock (_lock)
			{
				return _entries.Remove(GetKeyPrefix(storeType, true) + name) && Save();
			}
		}

		/// <summary>
		/// Without a sensor no biometric key was ever stored, so there is nothing to remove.
		/// </summary>
		protected override void RemoveBioMetricCustom()
		{
		}

		public override void VerifyBiometric(string reasonText, AuthenticateBioCallback callBack)
		{
			callBack?.Invoke(AuthenticationResult.Failed, null, null);
		}

		public override void AuthenticateBiometric(string reasonText, AuthenticateBioCallback callBack)
		{
			callBack?.Invoke(AuthenticationResult.Failed, null, null);
		}

		public override void CancelAuthenticateBioMetric()
		{
		}

		protected override string GetDeviceID()
		{
			return Guid.NewGuid().ToString("N");
		}

		private bool Save()
		{
			try
			{
				File.WriteAllText(_storePath, JsonConvert.SerializeObject(_entries));
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}
	}
}
