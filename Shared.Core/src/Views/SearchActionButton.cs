/*
 * Declares a Button subclass with an empty constructor and no added behaviour.
 */
using Xamarin.Forms;

namespace Shared.Core.Views {
	public class SearchActionButton : Button {
		public SearchActionButton() {
			
		}
	}
}
