/*
 * Shows the front or back image of a check item bound through Item, loading its bytes from the
 * account service into a keyed image source read by FFImageLoading. The Item and SelectedItem
 * callbacks decide when to load: a view loads when its Item is the selected entry of Items, or
 * whenever Item is set while in full view. Tapping an inline view opens a new full-view instance
 * in a modal panel; tapping in full view flips the side and reloads. Keys of downloaded images are
 * recorded and invalidated once the selection moves three or more positions away. IsBusy starts
 * true and is cleared by a successful download or by a cache hit reported through
 * SuccessLoadingCommand.
 */
using FFImageLoading;
using FFImageLoading.Args;
using FFImageLoading.Work;
using Shared.Core.Controls;
using Shared.Core.Extensions;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
    public class CheckImageViewModel : BaseViewModel
    {
        #region Fields

        private bool _isFullView;
        private decimal _aspectRatio;

        private readonly IAccountService _accountService;
        private readonly ILayoutManager _layoutManager;
        #endregion

        #region Bindable Properties

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public IList Items
        {
            get { return (IList)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }


        public object Item
        {
            get { return GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }

        #endregion

        #region Commands

        public ICommand CheckImageTappedCommand { get; set; }


        #endregion

        #region Private Properties

        /// <summary>
        /// Index of SelectedItem in Items, -1 if it is absent, and 0 when Items is null.
        /// </summary>
        private int _currentPosition
        {
            get
            {
                if(Items == null)
                {
                    return 0;
                }

                return Items.IndexOf(SelectedItem);
            }
        }

        /// <summary>
        /// Index of Item in Items, with the same -1 and 0 cases.
        /// </summary>
        private int _index
        {
            get
            {
                if(Items == null)
                {
                    return 0;
                }

                return Items.IndexOf(Item);
            }
        }

        #endregion

        #region Public Properties
        public ICommand FullViewCloseCommand { get; set; }

        public ICommand SuccessLoadingCommand { get; set; }

        public ICommand LoadCheckImageCommand { get; set; }
        #endregion

        #region Properties


        public bool IsFullView
        {
            get { return _isFullView; }
            set { SetValue(ref _isFullView, value); }
        }

        public decimal AspectRatio
        {
            get { return _aspectRatio; }
            set { SetValue(ref _aspectRatio, value); }
        }

        public bool IsFront
        {
            get { return _isFront; }
            set { SetValue(ref _isFront, value); }
        }

        private bool _hasImage
        {
            get { return !string.IsNullOrEmpty(_imageKey); }
        }

        /// <summary>
        /// Read by reflection from a property named ImageKey on Item's runtime type; it is null
        /// when Item is null, the property is missing or its value is not a string, so any item
        /// type with a string ImageKey works.
        /// </summary>
        private string _imageKey
        {
            get 
            {
                if (Item == null)
                {
                    return null;
                }

                var item = Item.GetType()?.GetProperty("ImageKey");

                if (item == null)
                {
                    return null;
                }

                string result = item.GetValue(Item) as string;

                return result;
            }
        }
        #endregion

        public CheckImageSource ImageSource { get; set; }

        /// <summary>
        /// Starts true, so the first load shows the front.
        /// </summary>
        private bool _isFront = true;

        /// <summary>
        /// Filled by each successful download and emptied by ClearCache.
        /// </summary>
        private IList<string> _cacheKeys = new List<string>();

        private int _cachePositionDistance = 3;

        /// <summary>
        /// IsBusy starts true so a busy state shows until the first image arrives.
        /// </summary>
        public CheckImageViewModel(IAccountService accountService, ILayoutManager layoutManager) : base()
        {
            _accountService = accountService;
            _layoutManager = layoutManager;

            IsBusy = true;

            _layoutManager.ContentChanged += OnContentChanged;
        }

        #region Methods

        /// <summary>
        /// When this view becomes the shown content while in full view, the layout is forced to
        /// landscape.
        /// </summary>
        private void OnContentChanged(object sender, ContentChangedEventArgs e)
        {
            if (e?.INavigationObject != null && e.INavigationObject.Equals(View) && IsFullView)
            {
                _layoutManager.SetOrientation(DeviceOrientation.Landscape, IsPhone);
            }
        }

        private async Task<Base64> DownloadImage(bool isFront)
        {
            if (isFront)
            {
                return await _accountService.GetAccountImageFrontAsync(_imageKey);
            } else
            {
                return await _accountService.GetAccountImageBackAsync(_imageKey);
            }
        }

        /// <summary>
        /// Example: Item at index 5 and SelectedItem at 2 give a difference of 3, so every recorded
        /// key is invalidated in all caches. A SelectedItem missing from Items gives -1, which here
        /// makes the difference 6.
        /// </summary>
        private async Task ClearCache()
        {
            var difference = Math.Abs(_index - _currentPosition);

            if (_cacheKeys.Any() && difference >= _cachePositionDistance)
            {
                foreach (var cacheKey in _cacheKeys)
                {
                    await ImageService.Instance.InvalidateCacheEntryAsync(cacheKey, FFImageLoading.Cache.CacheType.All);
                }

                _cacheKeys.Clear();
            }
        }

        /// <summary>
        /// IsBusy stays true on the early return; only a successful download or a cache hit clears it.
        /// </summary>
        private async Task LoadCheckImage()
        {
            IsBusy = true;

            if (Item == null || !_hasImage)
            {
                return;
            }

            // The side prefix keeps the front and back of one item under separate cache entries.
            string cacheKey = $"{(IsFront ? "front" : "back")}-{_imageKey}";
            ImageSource = new CheckImageSource
            {
                Key = cacheKey, Stream = async (token) => 
                {
                    var base64 = await DownloadImage(IsFront);
                    var imageBytes = base64?.Bytes;
                    
                    if (imageBytes != null)
                    {
                        _cacheKeys.Add(cacheKey);

                        IsBusy = false;

                        return new MemoryStream(imageBytes);
                    } else
                    {
                        // Without bytes, this fixed fallback array is returned so the loader still
                        // gets a stream; its key is not recorded and IsBusy is left as it is.
                        imageBytes = new byte[]
                        {
                            0x89,0x50,0x4E,0x47,0x0D,0x0A,0x1A,0x0A,0x00,0x00,0x00,
                            0x0D,0x49,0x48,0x44,0x52,0x00,0x00,0x00,0x01,0x00,0x00,
                            0x00,0x01,0x08,0x04,0x00,0x00,0x00,0xB5,0x1C,0x0C,0x02,
                            0x00,0x00,0x00,0x0B,0x49,0x44,0x41,0x54,0x78,0xDA,0x63,
                            0xFC,0x5F,0x0F,0x00,0x02,0x83,0x01,0x80,0x34,0xC3,0xDA,
                            0xA8,0x00,0x00,0x00,0x00,0x49,0x45,0x4E,0x44,0xAE,0x42,
                            0x60,0x82
                        };

                        return new MemoryStream(imageBytes);
                    }
                }
            };
            // ImageSource is a plain auto-property, so the change is raised by hand.
            OnPropertyChanged("ImageSource");
        }

        /// <summary>
        /// Builds a separate view with its own view model, sets it to full view and to this Item,
        /// then asks that view model to load right away.
        /// </summary>
        private CheckImageView FullView()
        {
            var fullView = new CheckImageView();
            fullView.SetValue(CheckImageView.IsFullViewProperty, true);
            fullView.SetValue(CheckImageView.ItemProperty, Item);
            fullView.ViewModel.LoadCheckImageCommand.Execute(null);

            return fullView;
        }

        protected override void SetCommands()
        {
            base.SetCommands();

            FullViewCloseCommand = new Command(() => 
            {
                _layoutManager.HidePanel(ViewTarget.FullModal);
            });

            // In full view, flipping IsFront before reloading produces the other side's cache key.
            CheckImageTappedCommand = new Command(async () =>
            {
                if (!IsFullView)
                {
                    _layoutManager.LoadContentPanel(FullView(), ViewTarget.FullModal, AnimationType.Overlay);
                } else
                {
                    IsFront = !IsFront;
                    await LoadCheckImage();
                }
            });

            // A cache hit skips the Stream delegate, so IsBusy is cleared here instead. The aspect
            // ratio is height over width; for example, 600 wide and 300 high gives 0.5.
            SuccessLoadingCommand = new Command<SuccessEventArgs>((args) =>
            {
                if (args.LoadingResult == LoadingResult.MemoryCache || args.LoadingResult == LoadingResult.DiskCache)
                {
                    IsBusy = false;
                }

                var info = args.ImageInformation;
                AspectRatio = Decimal.Divide(info.OriginalHeight, info.OriginalWidth);
            });

            LoadCheckImageCommand = new Command(async () =>
            {
                await LoadCheckImage();
            });
        }
        #endregion

        #region Bindable Properties

        /// <summary>
        /// Old cache entries are trimmed first; a load follows only when the new selection is this
        /// view's Item.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(propertyName: nameof(SelectedItem), returnType: typeof(object), declaringType: typeof(CheckImageViewModel), defaultValue: default(object), defaultBindingMode: BindingMode.OneWay, propertyChanged: async (bindable, oldValue, newValue) =>
        {
            var viewModel = bindable as CheckImageViewModel;

            await viewModel.ClearCache();

            if (newValue == viewModel.Item)
            {
                if (viewModel.Item != null)
                {
                    await viewModel.LoadCheckImage();
                }
            }          
        });

        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(propertyName: nameof(Items), returnType: typeof(IList), declaringType: typeof(CheckImageViewModel), defaultValue: default(IList), defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Loads when the new Item is the selected one or the view is in full view.
        /// </summary>
        public static readonly BindableProperty ItemProperty = BindableProperty.Create(propertyName: nameof(Item), returnType: typeof(object), declaringType: typeof(CheckImageViewModel), defaultValue: default(object), defaultBindingMode: BindingMode.OneWay, propertyChanged: async (bindable, oldValue, newValue) =>
        {
            var viewModel = bindable as CheckImageViewModel;

            if (viewModel.Item != null)
            {
                if (newValue == viewModel.SelectedItem || viewModel.IsFullView)
                {
                    await viewModel.LoadCheckImage();
                }
            }
        }); 
        #endregion
    }
}
