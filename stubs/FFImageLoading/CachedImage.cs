// Stand-in for Xamarin.FFImageLoading.Forms (not served here): an Image that reads its source's bytes,
// keeps them in ImageService's cache under the key from CacheKeyFactory, reads the image size from the
// PNG or JPEG header and runs SuccessCommand. It draws nothing. Not the real library.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using FFImageLoading.Args;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
	public interface ICacheKeyFactory
	{
		string GetKey(ImageSource imageSource, object bindingContext);
	}

	public class CachedImage : Image
	{
		public static readonly BindableProperty CacheKeyFactoryProperty = BindableProperty.Create(nameof(CacheKeyFactory), typeof(ICacheKeyFactory), typeof(CachedImage), null);

		public static readonly BindableProperty SuccessCommandProperty = BindableProperty.Create(nameof(SuccessCommand), typeof(ICommand), typeof(CachedImage), null);

		public ICacheKeyFactory CacheKeyFactory
		{
			get => (ICacheKeyFactory)GetValue(CacheKeyFactoryProperty);
			set => SetValue(CacheKeyFactoryProperty, value);
		}

		public ICommand SuccessCommand
		{
			get => (ICommand)GetValue(SuccessCommandProperty);
			set => SetValue(SuccessCommandProperty, value);
		}

		protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			if (propertyName == SourceProperty.PropertyName)
			{
				_ = LoadAsync(Source);
			}
		}

		private async Task LoadAsync(ImageSource source)
		{
			if (source == null)
			{
				return;
			}

			var key = CacheKeyFactory?.GetKey(source, BindingContext) ?? (source as UriImageSource)?.Uri?.ToString() ?? (source as FileImageSource)?.File;
			byte[] data = null;
			if (key == null || !ImageService.Instance.TryGet(key, out data))
			{
				data = await ReadAsync(source);
				if (data == null)
				{
					return;
				}
				if (key != null)
				{
					ImageService.Instance.Add(key, data);
				}
			}

			var info = ReadSize(data);
			var command = SuccessCommand;
			var args = new SuccessEventArgs(info);
			if (command != null && command.CanExecute(args))
			{
				command.Execute(args);
			}
		}

		private static async Task<byte[]> ReadAsync(ImageSource source)
		{
			switch (source)
			{
				case StreamImageSource streamSource when streamSource.Stream != null:
					using (var stream = await streamSource.Stream(CancellationToken.None))
					{
						if (stream == null)
						{
							return null;
						}
						var memory = new MemoryStream();
						await stream.CopyToAsync(memory);
						return memory.ToArray();
					}
				case FileImageSource fileSource when File.Exists(fileSource.File):
					return File.ReadAllBytes(fileSource.File);
				case UriImageSource uriSource when uriSource.Uri != null:
					using (var client = new HttpClient())
					{
						return await client.GetByteArrayAsync(uriSource.Uri);
					}
				default:
					return null;
			}
		}

		/// <summary>
		/// Width and height from a PNG IHDR chunk or a JPEG start-of-frame marker; 0 x 0 otherwise.
		/// </summary>
		private static ImageInformation ReadSize(byte[] data)
		{
			var info = new ImageInformation();
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
			{
				info.OriginalWidth = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				info.OriginalHeight = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			else if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < data.Length && data[i] == 0xFF)
				{
					byte marker = data[i + 1];
					int length = (data[i + 2] << 8) | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						info.OriginalHeight = (data[i + 5] << 8) | data[i + 6];
						info.OriginalWidth = (data[i + 7] << 8) | data[i + 8];
						break;
					}
					i += 2 + length;
				}
			}
			return info;
		}
	}
}
