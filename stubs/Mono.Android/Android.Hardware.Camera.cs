// Stand-in for Android.Hardware.Camera of Mono.Android (the device camera): not the real library.
// The device has one back camera; a picture is a small blank (white) PNG, handed to the callback on the
// main looper.
using System;
using Android.OS;

namespace Android.Hardware
{
	public class Camera
	{
		bool released;

		Camera () { }

		public static int NumberOfCameras => 1;

		public static Camera Open () => new Camera ();

		public interface IPictureCallback
		{
			void OnPictureTaken (byte[] data, Camera camera);
		}

		public void TakePicture (object shutter, IPictureCallback raw, IPictureCallback jpeg)
		{
			if (released)
				throw new InvalidOperationException ("Camera is being used after Camera.release() was called");
			var image = (byte[]) BlankPng.Clone ();
			new Handler (Looper.MainLooper).Post (() => {
				raw?.OnPictureTaken (null, this);
				jpeg?.OnPictureTaken (image, this);
			});
		}

		public void Release () => released = true;

		/// <summary>A blank (white) 4 x 3 greyscale PNG: the placeholder picture, of the 4:3 shape of a phone camera's.</summary>
		static readonly byte[] BlankPng = {
			0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
			0x00, 0x00, 0x00, 0x04, 0x00, 0x00, 0x00, 0x03, 0x08, 0x00, 0x00, 0x00, 0x00, 0x91, 0x9F, 0xF1,
			0x1A, 0x00, 0x00, 0x00, 0x0E, 0x49, 0x44, 0x41, 0x54, 0x78, 0xDA, 0x63, 0xF8, 0x0F, 0x04, 0x0C,
			0x70, 0x02, 0x00, 0x59, 0xB5, 0x0B, 0xF5, 0xA8, 0x36, 0x2F, 0x46, 0x00, 0x00, 0x00, 0x00, 0x49,
			0x45, 0x4E, 0x44, 0xAE, 0x42, 0x60, 0x82,
		};
	}
}
