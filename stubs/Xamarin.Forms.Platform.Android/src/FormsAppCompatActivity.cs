// Stand-in for Xamarin.Forms.Platform.Android (the Android renderer of Xamarin.Forms): the activity
// that hosts a Forms Application. Not the real library.
using System;

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : global::Android.App.Activity
	{
		Platform _platform;

		/// <summary>
		/// Makes the app current, follows its page tree (renderers, layout, Appearing) and starts it.
		/// </summary>
		protected void LoadApplication(Application application)
		{
			if (application == null)
				throw new ArgumentNullException(nameof(application));

			Application.SetCurrentApplication(application);
			_platform = new Platform(this, application);
			application.SendStart();
		}
	}
}
