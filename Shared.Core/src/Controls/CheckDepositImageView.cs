/*
 * Shows one face of a check from either Base64 text or a byte array, with a label asking to
 * capture that face while no image is set. Setting Image runs OnImageChanged, which turns the
 * value into bytes, swaps the image source and the placeholder's visibility, and then raises
 * ImageChanged. Taps anywhere on the view go to the bound command.
 */
using System;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// One face of a deposited check: shows the image (Base64 text or bytes) and runs
    /// CheckImageTappedCommand with the face when tapped, so the caller can capture it.
    /// </summary>
    public class CheckDepositImageView : ContentView
    {
        /// <summary>
        /// Typed as object so a binding can pass a Base64 string or raw bytes; any other value, or
        /// an empty string, shows the placeholder.
        /// </summary>
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(object), typeof(CheckDepositImageView), null, propertyChanged: OnImageChanged);
        /// <summary>
        /// Face is both the command parameter and the value formatted into the placeholder text.
        /// </summary>
        public static readonly BindableProperty FaceProperty = BindableProperty.Create(nameof(Face), typeof(Models.Enums.ImageFace), typeof(CheckDepositImageView), Models.Enums.ImageFace.Front);
        public static readonly BindableProperty CheckImageTappedCommandProperty = BindableProperty.Create(nameof(CheckImageTappedCommand), typeof(System.Windows.Input.ICommand), typeof(CheckDepositImageView), null);

        public event EventHandler ImageChanged;

        public object Image
        {
            get => GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public Models.Enums.ImageFace Face
        {
            get => (Models.Enums.ImageFace)GetValue(FaceProperty);
            set => SetValue(FaceProperty, value);
        }

        public System.Windows.Input.ICommand CheckImageTappedCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(CheckImageTappedCommandProperty);
            set => SetValue(CheckImageTappedCommandProperty, value);
        }

        /// <summary>
        /// Image and placeholder share the grid's single cell at the same height, so the
        /// placeholder's visibility decides what is seen.
        /// </summary>
        readonly Image _image = new Image { Aspect = Aspect.AspectFit, HeightRequest = 150 };
        readonly Label _placeholder = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, HeightRequest = 150 };

        public CheckDepositImageView()
        {
            // Bound to this view, not to the binding context, so the text follows Face; for Front
            // it reads "Tap to capture Front".
            _placeholder.SetBinding(Label.TextProperty, new Binding(nameof(Face), source: this, stringFormat: "Tap to capture {0}"));
            Content = new Grid { Children = { _placeholder, _image } };

            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {
                // CanExecute is asked first, so a command that refuses this face leaves the tap
                // without effect.
                if (CheckImageTappedCommand != null && CheckImageTappedCommand.CanExecute(Face))
                    CheckImageTappedCommand.Execute(Face);
            };
            GestureRecognizers.Add(tap);
        }

        static void OnImageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (CheckDepositImageView)bindable;
            // A byte array is used as it is, and a non-empty string is replaced by its decoded
            // bytes; Convert.FromBase64String throws on text that is not Base64, and then the
            // image, the placeholder and ImageChanged are all left untouched.
            byte[] bytes = newValue as byte[];
            if (newValue is string text && !string.IsNullOrEmpty(text))
                bytes = Convert.FromBase64String(text);

            // The factory builds a new MemoryStream each time the source is read, so the image can
            // be loaded again from the same bytes.
            view._image.Source = bytes != null ? ImageSource.FromStream(() => new System.IO.MemoryStream(bytes)) : null;
            view._placeholder.IsVisible = bytes == null;
            view.ImageChanged?.Invoke(view, EventArgs.Empty);
        }
    }
}
