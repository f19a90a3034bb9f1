/*
 * A Xamarin.Forms content view whose layout comes from its XAML, compiled at build time.
 */
using Shared.Core.Converters;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CheckDepositItemsListView : ContentView
	{
		public CheckDepositItemsListView()
		{
			// This builds the child elements declared in the XAML; without it the view shows none
			// of them.
			InitializeComponent();
		}
	}
}
