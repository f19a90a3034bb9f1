/*
 * Tests the Android device-profiling service. One test checks that an SDK status of THM_NOT_YET
 * ends as OtherError. The other runs a sign-on step through the service and reads back the
 * ThreatStatus and ThreatSessionId attributes it adds. Settings come from a DispatchProxy that
 * answers only the current-environment getter.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Service.Request;
using Shared.Droid.Bindings.SolviNia;
using SolviNia.Shared;
using Xunit;

namespace LORVAZO.Tests
{
	public class DeviceProfilingTests
	{
		// IDeviceSettings answering only what the profiling service reads: the current environment.
		public class EnvironmentSettings : DispatchProxy
		{
			internal EnvironmentDefinition Environment;

			/// <summary>
			/// Property getters reach Invoke as methods named get_X. Any other member throws
			/// NotSupportedException, so a test fails loudly if the service reads any other
			/// setting.
			/// </summary>
			protected override object Invoke(MethodInfo targetMethod, object[] args) =>
				targetMethod.Name == "get_CurrentEnvironmentDefinition" ? Environment : throw new NotSupportedException(targetMethod.Name);
		}

		static IDeviceSettings SettingsFor(EnvironmentDefinition environment)
		{
			// Create returns an instance of EnvironmentSettings that implements IDeviceSettings;
			// the cast through object reaches its field.
			var settings = DispatchProxy.Create<IDeviceSettings, EnvironmentSettings>();
			((EnvironmentSettings)(object)settings).Environment = environment;
			return settings;
		}

		[Fact]
		public void SdkCodeMissingFromTheTableBecomesOtherError()
		{
			var service = new SolviNia.Droid.SolviNiaService(SettingsFor(null));

			service.SetStatus(THMStatusCode.ValueOf("THM_NOT_YET"));

			Assert.Equal(SolviNiaProfileStatus.OtherError, service.Status);
		}

		[Fact]
		public async Task SignOnStepCarriesSuccessStatusAndTheSdkSessionId()
		{
			var environment = new EnvironmentDefinition("Test", "app.testqa.customer.example", "/mobilev2", Xamarin.Forms.Color.Transparent, true, true,
				new SolviNiaConfig { OrgId = "ORG-PROFILING-TEST", FingerprintServer = "fp.customer.example" });
			var service = new SolviNia.Droid.SolviNiaService(SettingsFor(environment));

			var step = await service.PerformAsync(new SignOnStep());

			// ThreatStatus holds a status and a number joined by a bar. For example,
			// "Success|2500" splits into "Success" and "2500", and the number must fall within 0
			// to 11000.
			var status = ((string)step.Attributes.Single(a => a.Name == "ThreatStatus").Value).Split('|');
			Assert.Equal("Success", status[0]);
			Assert.InRange(double.Parse(status[1]), 0, 11000);
			var sessionId = (string)step.Attributes.Single(a => a.Name == "ThreatSessionId").Value;
			// The session id keys the SDK's Sessions map. Its value must be the OrgId from the
			// config, which shows the configured org was used for profiling.
			Assert.Equal("ORG-PROFILING-TEST", TrustDefenderSdk.ProfilingService.Sessions[sessionId]);
		}
	}
}
