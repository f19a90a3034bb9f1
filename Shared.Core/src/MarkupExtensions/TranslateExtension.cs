using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Shared.Core.Helpers;
using Shared.Core.Interfaces;
using Shared.Core.Resources;

namespace Shared.Core.MarkupExtensions
{
    // You exclude the 'Extension' suffix when using in Xaml markup
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        readonly CultureInfo _culture;
        readonly Lazy<ResourceManager> _resourceManager;

        public string Text { get; set; }
        string ResourceId { get; set; } = "Shared.Core.Resources.TextResources";

        /// <summary>
        /// A culture is looked up only on iOS and Android; on other platforms _culture stays null and the
        /// resource manager falls back to the current UI culture.
        /// </summary>
        public TranslateExtension()
        {
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
            {
                _culture = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
            }

            // Lazy delays loading resources until the first lookup; the base name must match the
            // embedded resource name in this assembly.
            _resourceManager = new Lazy<ResourceManager>(() => new ResourceManager(ResourceId, GetType().GetTypeInfo().Assembly));
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                return string.Empty;
            }

            string translation = null;

            try
            {
                translation = _resourceManager.Value.GetString(Text, _culture);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                AppCenterHelper.TrackError(ex);
            }

            // if we didn't find anything then return the original string
            if (translation == null)
            {
                // A missing translation shows the key itself, so keys should read sensibly.
                translation = Text; // HACK: returns the key, which GETS DISPLAYED TO THE USER
            }
            return translation;
        }

    }
}
