/*
 * Stacks a cached image, a busy spinner and a close button in one grid cell, each bound by name to
 * CheckImageViewModel members through the view's binding context. The four bindable properties
 * only forward each new value into the matching ViewModel property; the view model then supplies
 * the image source, the busy flag and the commands that the bindings pick up. Reading one of these
 * properties gives the value last set on this view, not the view model's current value.
 */
using System.Collections;
using FFImageLoading.Forms;
using Shared.Core.ViewModels;
using Shared.Core.Views;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// A check image bound to CheckImageViewModel. Inline, a tap opens the full-screen copy; in full
    /// view a tap flips between front and back, and the close button closes the panel. Item, Items,
    /// SelectedItem and IsFullView are handed on to the view model, which loads the image.
    /// </summary>
    public class CheckImageView : BaseContentView<CheckImageViewModel>
    {
        /// <summary>
        /// Xamarin.Forms runs these callbacks only when a value changes, never for the default, so
        /// the view model keeps its own starting values until something is set here, and setting an
        /// equal value again does not reach it.
        /// </summary>
        public static readonly BindableProperty IsFullViewProperty = BindableProperty.Create(nameof(IsFullView), typeof(bool), typeof(CheckImageView), false, propertyChanged: (b, o, n) => ((CheckImageView)b).ViewModel.IsFullView = (bool)n);
        public static readonly BindableProperty ItemProperty = BindableProperty.Create(nameof(Item), typeof(object), typeof(CheckImageView), null, propertyChanged: (b, o, n) => ((CheckImageView)b).ViewModel.Item = n);
        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(nameof(Items), typeof(IList), typeof(CheckImageView), null, propertyChanged: (b, o, n) => ((CheckImageView)b).ViewModel.Items = (IList)n);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(CheckImageView), null, propertyChanged: (b, o, n) => ((CheckImageView)b).ViewModel.SelectedItem = n);

        public bool IsFullView
        {
            get => (bool)GetValue(IsFullViewProperty);
            set => SetValue(IsFullViewProperty, value);
        }

        public object Item
        {
            get => GetValue(ItemProperty);
            set => SetValue(ItemProperty, value);
        }

        public IList Items
        {
            get => (IList)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public CheckImageView()
        {
            Title = "Check Image";
            Padding = new Thickness(0);
            BackgroundColor = Color.Transparent;

            // Cache keys come from CheckImageCacheKeyFactory, and SuccessLoadingCommand is bound
            // to the command FFImageLoading runs once an image has loaded.
            var image = new CachedImage { Aspect = Aspect.AspectFit, CacheKeyFactory = new CheckImageCacheKeyFactory(), AutomationId = "CheckImage" };
            image.SetBinding(Image.SourceProperty, nameof(CheckImageViewModel.ImageSource));
            image.SetBinding(CachedImage.SuccessCommandProperty, nameof(CheckImageViewModel.SuccessLoadingCommand));

            var tap = new TapGestureRecognizer();
            // The tap is recognised on the image only, not on the spinner or the close button.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(CheckImageViewModel.CheckImageTappedCommand));
            image.GestureRecognizers.Add(tap);

            var spinner = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            // Running state and visibility both follow IsBusy, so the spinner is hidden whenever
            // it is not running.
            spinner.SetBinding(ActivityIndicator.IsRunningProperty, nameof(CheckImageViewModel.IsBusy));
            spinner.SetBinding(IsVisibleProperty, nameof(CheckImageViewModel.IsBusy));

            // The close button is only shown in the full-screen copy.
            var close = new Button { Text = "Close", AutomationId = "CloseCheckImage", HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start };
            close.SetBinding(Button.CommandProperty, nameof(CheckImageViewModel.FullViewCloseCommand));
            close.SetBinding(IsVisibleProperty, nameof(CheckImageViewModel.IsFullView));

            // All three children share row 0 and column 0, and later children are drawn on top:
            // the close button over the spinner over the image.
            Content = new Grid { Children = { image, spinner, close } };
        }
    }
}
