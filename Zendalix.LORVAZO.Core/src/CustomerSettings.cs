namespace Zendalix.LORVAZO.Core
{
    using System.Collections.Generic;

    using Shared.Core.Models;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Class CustomerSettings.
    /// Implements the <see cref="Shared.Core.CustomerSettings" />
    /// </summary>
    /// <seealso cref="Shared.Core.CustomerSettings" />
    public class CustomerSettings : Shared.Core.CustomerSettings
    {
        /// <summary>
        /// The base
        /// </summary>
        private const string Base = "base";

        /// <summary>
        /// The consumer
        /// </summary>
        private const string Consumer = "consumer";

        /// <summary>
        /// The treasury
        /// </summary>
        private const string Treasury = "treasury";

        /// <summary>
        /// The small business
        /// </summary>
        private const string SmallBusiness = "smallbus";

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerSettings" /> class.
        /// </summary>
        public CustomerSettings()
            : base()
        {
            // Setup variables
            base.EnableSwapUsers = false;
            // Enrollment, password reset, biometrics, swap and saved users stay off; SolviNia
            // fingerprinting is the one sign-in feature switched on.
            base.EnableSignInEnroll = false;
            base.EnableSignInForgotPassword = false;
            base.EnableBioMetricLogin = false;
            base.EnableSavedUser = false;
            base.EnableSolviNia = true;
            // Must match the name of an entry from GetAvailableEnvironments exactly, so renaming
            // "Production" there means changing it here too.
            base.DefaultEnvironment = "Production";
            base.DefaultCookieName = "MobileNBArizona__BB_BBJMDBCK";
            base.SignInFooterText = "Example Financial, part of Sample Holdings Group.";

            // Setup Whitelist
            this._serverWhiteList.Add("int-widgets.moneydesktop.com");
            // Test hosts (int-, -cert) and live hosts share one list, since it is filled once here
            // regardless of the chosen environment.
            this._serverWhiteList.Add("cw411-cert.checkfreeweb.com");
            this._serverWhiteList.Add("widgets.moneydesktop.com");
            this._serverWhiteList.Add("cw411.checkfreeweb.com");
            this._serverWhiteList.Add("moneydesktop.com");
            this._serverWhiteList.Add("checkfreeweb.com");
            this._serverWhiteList.Add("popmoney.com");
        }

        #region Methods

        /// <summary>
        /// Gets the available environments.
        /// </summary>
        /// <returns>List&lt;EnvironmentDefinition&gt;.</returns>
        public override List<EnvironmentDefinition> GetAvailableEnvironments()
        {
            // Builds a new list on every call, and also assigns AppCenterConfig as a side effect,
            // so that setting is only present after this method has run.
            List<EnvironmentDefinition> environments = new List<EnvironmentDefinition>();
            // Production is first and uses a transparent colour; Staging and Test get green and
            // orange. Both test entries share the test org id, and all three use one fingerprint
            // server.
            environments.Add(new EnvironmentDefinition("Production", "app.customer.example", "/mobilev2", Color.Transparent, true, false, new SolviNiaConfig { OrgId = "YOUR_PRODUCTION_ORG_ID", FingerprintServer = "fp.customer.example" }));
            environments.Add(new EnvironmentDefinition("Staging", "app.staging.customer.example", "/mobilev2", Color.FromHex("00c000"), true, true, new SolviNiaConfig { OrgId = "YOUR_TEST_ORG_ID", FingerprintServer = "fp.customer.example" }));
            environments.Add(new EnvironmentDefinition("Test", "app.testqa.customer.example", "/mobilev2", Color.FromHex("c05000"), true, true, new SolviNiaConfig { OrgId = "YOUR_TEST_ORG_ID", FingerprintServer = "fp.customer.example" }));

            // LORVAZO Production
            base.AppCenterConfig = new AppCenterConfigModel
            {
                IOsAppSecret = "YOUR_IOS_APP_SECRET",
                AndroidAppSecret = "YOUR_ANDROID_APP_SECRET",
                LogTag = "LORVAZO-app-center"
            };

            return environments;
        }

        /// <summary>
        /// Loads the custom resources.
        /// </summary>
        /// <param name="app">The application.</param>
        /// <param name="authenticated">if set to <c>true</c> [authenticated].</param>
        /// <returns>ResourceDictionary.</returns>

        public override ResourceDictionary LoadCustomResources(Shared.Core.App app, bool authenticated)
        {
            // The base call runs first so the light theme merges into what it leaves in
            // _baseResources; its return value is not used.
            base.LoadCustomResources(app, authenticated);

            // Merged with default light theme
            Shared.Core.Helpers.ResourceDictionaryHelper.MergeResources(this._baseResources, new ResourceDictionary().LoadFromXaml(typeof(Themes.LightResources)));

            // Returns the shared field, so every call hands back the same dictionary instance.
            return this._baseResources;
        }

        #endregion Methods
    }
}
