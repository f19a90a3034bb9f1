/*
 * Code-behind for a XAML-defined content view that is compiled at build time and has no logic
 * beyond loading its markup.
 */
using Autofac;
using Shared.Core.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Controls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AchPosPayPreAuthItemsListView : ContentView {
        public AchPosPayPreAuthItemsListView() {
            // Builds the controls declared in the paired XAML, so named elements stay null until
            // this call.
            InitializeComponent();
        }
    }
}
