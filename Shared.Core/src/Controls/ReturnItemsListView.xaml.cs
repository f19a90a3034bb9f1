/*
 * Code-behind for a XAML-defined content view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReturnItemsListView : ContentView
	{
		public ReturnItemsListView()
		{
			// Builds the XAML-declared layout into this view.
			InitializeComponent();
		}
	}
}
