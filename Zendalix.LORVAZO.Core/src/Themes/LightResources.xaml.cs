namespace Zendalix.LORVAZO.Core.Themes
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Class LightResources.
    /// Implements the <see cref="ResourceDictionary" />
    /// </summary>
    /// <seealso cref="ResourceDictionary" />
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class LightResources : ResourceDictionary
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LightResources" /> class.
        /// </summary>
        public LightResources()
        {
            // XAML compilation is skipped, so this parses the markup at run time, and a markup
            // error surfaces here rather than at build.
            this.InitializeComponent();
        }

        #endregion Constructors
    }
}
