// Stand-in for Xamarin.FFImageLoading.Forms (not served here): an Image that reads its source's bytes,
// keeps them in ImageService's cache under the key from CacheKeyFactory, reads the image size from the
// PNG header and runs SuccessCommand, telling whether the image came from the cache or the stream.
// Only stream sources are read. It draws nothing. Not the real library.
using System;
using System.IO;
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

			var key = CacheKeyFactory?.GetKey(source, BindingContext);
			byte[] data = null;
			var result = LoadingResult.MemoryCache;
			if (key == null || !ImageService.Instance.TryGet(key, out data))
			{
				result = LoadingResult.Stream;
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
			var args = new SuccessEventArgs(info, result);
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
				default:
					return null;
			}
		}

		/// <summary>
		/// Width and height from a PNG IHDR chunk; 0 x 0 otherwise.
		/// </summary>
		private static ImageInformation ReadSize(byte[] data)
		{
			var info = new ImageInformation();
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
			{
				info.OriginalWidth = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				info.OriginalHeight = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return info;
		}
	}
}
