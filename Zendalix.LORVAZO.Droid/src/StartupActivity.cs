/*
 * Shows a splash layout as the launcher activity, pauses briefly, then opens MainActivity and
 * closes itself.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Zendalix.LORVAZO.Droid
{
    [Activity(Label = "LORVAZO Pos Pay", Icon = "@drawable/icon", Theme = "@style/Theme.Splash", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class StartupActivity : Activity
    {
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.layout_viewSplash);
            // Awaiting lets OnCreate return, so the splash layout can be shown for about 100 ms
            // before switching.
            await Task.Delay(100);

            // Create your application here
            Intent mainActivityIntent = new Intent(this, typeof(MainActivity));

            // ClearTop removes any activities above an existing MainActivity in the task.
            mainActivityIntent.AddFlags(ActivityFlags.ClearTop);
            mainActivityIntent.AddFlags(ActivityFlags.NewTask);
            StartActivity(mainActivityIntent);

            // Finishing keeps Back from MainActivity from returning to the splash.
            Finish();
        }
    }
}
