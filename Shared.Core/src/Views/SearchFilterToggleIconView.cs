/*
 * Declares a ContentView subclass with an empty constructor that adds no content or behaviour.
 */
using Xamarin.Forms;

namespace Shared.Core.Views {
	public class SearchFilterToggleIconView : ContentView {
		public SearchFilterToggleIconView() {
		}
	}
}
