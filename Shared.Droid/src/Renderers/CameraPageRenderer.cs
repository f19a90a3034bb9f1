/*
 * Opens the device camera when a CameraPage appears, takes one picture and completes the page with
 * the picture bytes and their Base64 text. The _camera field links the steps: it is set when the
 * camera opens and cleared when the picture arrives or the renderer is disposed. While it is set,
 * another Appearing does nothing.
 */
using System;
using Android.Content;
using Android.Hardware;
using Shared.Core.Pages;
using Shared.Core.Services;
using Shared.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CameraPage), typeof(CameraPageRenderer))]

namespace Shared.Droid.Renderers
{
	/// <summary>
	/// Shows the camera for a CameraPage and, once a picture is taken, completes the page with it.
	/// </summary>
	public class CameraPageRenderer : PageRenderer, Camera.IPictureCallback
	{
		private Camera _camera;

		public CameraPageRenderer(Context context)
			: base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);

			// The old page is unhooked so a page the renderer no longer shows cannot open the
			// camera.
			if (e.OldElement != null)
				e.OldElement.Appearing -= OnAppearing;
			if (e.NewElement != null)
				e.NewElement.Appearing += OnAppearing;
		}

		private void OnAppearing(object sender, EventArgs e)
		{
			// A non-null camera means a capture is still pending, so a page that appears again
			// does not open the camera twice.
			if (_camera != null)
				return;
			_camera = Camera.Open();
			_camera.TakePicture(null, null, this);
		}

		public void OnPictureTaken(byte[] data, Camera camera)
		{
			// The camera is released before the early return, so it is freed even when the page is
			// gone or no data came back.
			camera.Release();
			_camera = null;

			var page = Element as CameraPage;
			if (page == null || data == null)
				return;

			page.OnCompleted(new CheckImageCapturedEventArgs
			{
				Image = data,
				EncodedImage = Convert.ToBase64String(data),
				Face = page.Face
			});
		}

		protected override void Dispose(bool disposing)
		{
			// Frees the camera when the renderer is disposed before OnPictureTaken has run.
			if (disposing && _camera != null)
			{
				_camera.Release();
				_camera = null;
			}
			base.Dispose(disposing);
		}
	}
}
