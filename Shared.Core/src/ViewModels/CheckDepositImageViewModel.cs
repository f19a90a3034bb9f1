/*
 * Shows one face of a check from a Base64 string or a byte array assigned to Image. Each change of
 * Image runs LoadCheckImage. It drops the previous FFImageLoading cache entry, makes a fresh GUID
 * key and builds a CheckImageSource whose stream delegate turns Image into bytes when the loader
 * asks for them. Taps go through InternalCheckImageTappedCommand, which forwards Face to the bound
 * command only when CanRetake is true and otherwise fires the error animation command.
 * SuccessLoadingCommand records the loaded image's height-to-width ratio.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using FFImageLoading;
using FFImageLoading.Args;
using Shared.Core.Models.Enums;
using Xamarin.Forms;
using FFImageLoading.Cache;

namespace Shared.Core.ViewModels
{
	public class CheckDepositImageViewModel : BaseViewModel
	{
		/// <summary>
		/// Height divided by width; for example, 600 high and 1500 wide gives 0.4.
		/// </summary>
		private decimal _aspectRatio;
		/// <summary>
		/// Key of the cache entry made by the last load, or null when there is none.
		/// </summary>
		private string _cacheKey;

		public static readonly BindableProperty FaceProperty =
			BindableProperty.Create("Face", typeof(ImageFace), typeof(CheckDepositImageViewModel), ImageFace.Front);

		public ImageFace Face
		{
			get { return (ImageFace) GetValue(FaceProperty); }
			set { SetValue(FaceProperty, value); }
		}

		public static readonly BindableProperty ImageProperty =
			BindableProperty.Create("Image", typeof(object), typeof(CheckDepositImageViewModel), null);

		public object Image
		{
			get { return GetValue(ImageProperty); }
			set { SetValue(ImageProperty, value); }
		}

		public static readonly BindableProperty CanRetakeProperty =
			BindableProperty.Create("CanRetake", typeof(bool), typeof(CheckDepositImageViewModel), false);

		public bool CanRetake
		{
			get { return (bool) GetValue(CanRetakeProperty); }
			set { SetValue(CanRetakeProperty, value); }
		}

		public static readonly BindableProperty CheckImageTappedCommandProperty =
			BindableProperty.Create("CheckImageTappedCommand", typeof(ICommand), typeof(CheckDepositImageViewModel), null);

		public ICommand CheckImageTappedCommand
		{
			get { return (ICommand)GetValue(CheckImageTappedCommandProperty); }
			set { SetValue(CheckImageTappedCommandProperty, value); }
		}

		public static readonly BindableProperty AnimateErrorMessageCommandProperty =
			BindableProperty.Create("AnimateErrorMessageCommand", typeof(ICommand), typeof(CheckDepositImageViewModel), null);

		public ICommand AnimateErrorMessageCommand
		{
			get { return (ICommand)GetValue(AnimateErrorMessageCommandProperty); }
			set { SetValue(AnimateErrorMessageCommandProperty, value); }
		}

		public static readonly BindableProperty IsImageLoadingProperty =
			BindableProperty.Create("IsImageLoading", typeof(bool), typeof(CheckDepositImageViewModel), false);

		public bool IsImageLoading
		{
			get { return (bool)GetValue(IsImageLoadingProperty); }
			set { SetValue(IsImageLoadingProperty, value); }
		}

		public ICommand SuccessLoadingCommand { get; set; }
		public ICommand ClearCacheCommand { get; set; }
		public ICommand InternalCheckImageTappedCommand { get; set; }
		public CheckImageSource ImageSource { get; set; }

		public decimal AspectRatio
		{
			get { return _aspectRatio; }
			set { SetValue(ref _aspectRatio, value); }
		}

		public static readonly BindableProperty IsImageLoadedProperty =
			BindableProperty.Create("IsImageLoaded", typeof(bool), typeof(CheckDepositImageViewModel), false);

		public bool IsImageLoaded
		{
			get { return (bool) GetValue(IsImageLoadedProperty); }
			set { SetValue(IsImageLoadedProperty, value); }
		}

		/// <summary>
		/// Does nothing when no key is held. Otherwise it invalidates the entry in every cache type
		/// and then nulls the key, so a second call is a no-op.
		/// </summary>
		private async Task ClearCache()
		{
			if (_cacheKey == null)
			{
				return;
			}

			await ImageService.Instance.InvalidateCacheEntryAsync(_cacheKey, CacheType.All, false);
			_cacheKey = null;
		}

		private async Task LoadCheckImage()
		{
			IsBusy = true;
			if (Image == null)
			{
				return;
			}

			await ClearCache();
			// A new key on each load stops the loader from reusing the bitmap cached for the
			// previous image.
			_cacheKey = Guid.NewGuid().ToString();
			ImageSource = new CheckImageSource
			{
				Key = _cacheKey,
				Stream = async token =>
				{
					byte[] buffer = null;
					if (Image is string image)
					{
						buffer = Convert.FromBase64String(image);
					}
					else if (Image is byte[] bytes)
					{
						buffer = bytes;
					}
					return new MemoryStream(buffer);
				}
			};
			IsBusy = false;
			IsImageLoaded = true;
			// ImageSource is a plain auto-property, so the view only learns of the new source from
			// this notification.
			OnPropertyChanged(nameof(ImageSource));
		}

		private void AnimateErrorMessage()
		{
			// The animation runs only when a command is bound and it accepts a null parameter.
			if (AnimateErrorMessageCommand != null && AnimateErrorMessageCommand.CanExecute(null))
			{
				AnimateErrorMessageCommand.Execute(null);
			}
		}

		protected override void SetCommands()
		{
			base.SetCommands();
			InternalCheckImageTappedCommand = new Command(() =>
			{
				// When retaking is not allowed, the tap shows the error animation instead of
				// reaching the outer command.
				if (!CanRetake)
				{
					AnimateErrorMessage();
					return;
				}
				if (CheckImageTappedCommand != null && CheckImageTappedCommand.CanExecute(Face))
				{
					CheckImageTappedCommand.Execute(Face);
				}
			});
			SuccessLoadingCommand = new Command<SuccessEventArgs>(args =>
			{
				var imageInformation = args.ImageInformation;
				// Decimal.Divide keeps the fraction; 1200 by 2400 gives 0.5. A width of zero
				// throws DivideByZeroException.
				AspectRatio = Decimal.Divide(imageInformation.OriginalHeight, imageInformation.OriginalWidth);
			});
			ClearCacheCommand = new Command(async () => await ClearCache());
		}

		/// <summary>
		/// Being async void, this override lets the Image setter return before loading finishes,
		/// and no caller can await the load.
		/// </summary>
		protected override async void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);
			if (propertyName == nameof(Image))
			{
				await LoadCheckImage();
			}
		}
	}
}
