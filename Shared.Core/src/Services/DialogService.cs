/*
 * Shows alerts and action sheets on the current main page of the Xamarin.Forms app, with an option
 * to present an accept or cancel alert as an iOS action sheet. Every alert overload ends in the
 * five-argument DisplayAlert.
 */
using System.Threading.Tasks;
using Shared.Core.Helpers;
using Shared.Core.Interfaces;
using Xamarin.Forms;

namespace Shared.Core.Services {
	public class DialogService : IDialogService {
		private const string AlertSignalName = "Xamarin.SendAlert";
		private const string ActionSheetSignalName = "Xamarin.ShowActionSheet";

		public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons) {
			return App.Current.MainPage.DisplayActionSheet(title, cancel, destruction, buttons);
		}

		public Task DisplayAlert(string title, string message, string cancel) {
			return DisplayAlert(title, message, null, cancel, false);
		}

		public Task DisplayMessage(string title, string message) {
			return DisplayAlert(title, message, "Ok");
		}

		public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel, bool actionSheetForiOS = false) {
			// A null or empty cancel label throws TrackedException; DisplayMessage always supplies
			// "Ok".
			if (string.IsNullOrEmpty(cancel))
				throw new TrackedException("cancel", ExceptionType.ArgumentNull, null, null);


			if (actionSheetForiOS && Device.RuntimePlatform == Device.iOS) {
				// On iOS the message becomes the sheet title and accept is the only button, so the
				// result is true only when that button is picked.
				return await DisplayActionSheet(message, cancel, null, accept) == accept;
			} else {
				return await App.Current.MainPage.DisplayAlert(title, message, accept, cancel);
			}
		}
	}
}
