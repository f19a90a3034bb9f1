// Stand-in for Android.Hardware.Camera of Mono.Android (the device camera): not the real library.
// The device has one back camera; a picture is a blank (white) image of the camera's picture size,
// encoded as PNG, handed to the callback on the main looper.
using System;
using System.IO;
using System.IO.Compression;
using Android.OS;

namespace Android.Hardware
{
	public class Camera
	{
		bool released;

		Camera () { }

		public static int NumberOfCameras => 1;

		public static Camera Open () => new Camera ();

		public int PictureWidth { get; set; } = 1600;

		public int PictureHeight { get; set; } = 1200;

		public interface IPictureCallback
		{
			void OnPictureTaken (byte[] data, Camera camera);
		}

		public void TakePicture (object shutter, IPictureCallback raw, IPictureCallback jpeg)
		{
			if (released)
				throw new InvalidOperationException ("Camera is being used after Camera.release() was called");
			var image = BlankPng (PictureWidth, PictureHeight);
			new Handler (Looper.MainLooper).Post (() => {
				raw?.OnPictureTaken (null, this);
				jpeg?.OnPictureTaken (image, this);
			});
		}

		public void Release () => released = true;

		static byte[] BlankPng (int width, int height)
		{
			using (var png = new MemoryStream ()) {
				png.Write (new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
				var header = new MemoryStream ();
				WriteInt (header, width);
				WriteInt (header, height);
				header.Write (new byte[] { 8, 0, 0, 0, 0 }, 0, 5); // 8-bit greyscale
				WriteChunk (png, "IHDR", header.ToArray ());
				var pixels = new MemoryStream ();
				using (var z = new ZLibStream (pixels, CompressionLevel.Optimal, true)) {
					var row = new byte[width + 1];
					for (int i = 1; i < row.Length; i++)
						row[i] = 0xFF;
					for (int y = 0; y < height; y++)
						z.Write (row, 0, row.Length);
				}
				WriteChunk (png, "IDAT", pixels.ToArray ());
				WriteChunk (png, "IEND", new byte[0]);
				return png.ToArray ();
			}
		}

		static void WriteInt (Stream s, int v)
		{
			s.WriteByte ((byte) (v >> 24)); s.WriteByte ((byte) (v >> 16)); s.WriteByte ((byte) (v >> 8)); s.WriteByte ((byte) v);
		}

		static void WriteChunk (Stream s, string type, byte[] data)
		{
			WriteInt (s, data.Length);
			var typeBytes = System.Text.Encoding.ASCII.GetBytes (type);
			s.Write (typeBytes, 0, 4);
			s.Write (data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (var b in Concat (typeBytes, data)) {
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt (s, (int) (crc ^ 0xFFFFFFFF));
		}

		static byte[] Concat (byte[] a, byte[] b)
		{
			var r = new byte[a.Length + b.Length];
			Buffer.BlockCopy (a, 0, r, 0, a.Length);
			Buffer.BlockCopy (b, 0, r, a.Length, b.Length);
			return r;
		}
	}
}
