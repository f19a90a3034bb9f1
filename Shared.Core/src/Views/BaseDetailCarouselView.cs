/*
 * Hosts a carousel control that a subclass hands to SetCarouselView. That method styles the
 * control, binds its position, items and selected command to the view model, hooks its size and
 * property-changing events, and picks an item template. Before the control's Position changes, the
 * view runs PositionSelectingCommand, which is bound from the view model. On Android, each size
 * change flips the orientation away and back. A bounce command slides the carousel aside and
 * springs it back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using CarouselView.FormsPlugin.Abstractions;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class BaseDetailCarouselView<TViewModel> : BaseDetailView<TViewModel>, IDetailCarouselView<TViewModel> where TViewModel : class
    {
        #region Properties

        #region BindableProperty

        /// <summary>
        /// Null by default, so the position-changing handler does nothing until the view-model
        /// binding supplies a command.
        /// </summary>
        public static readonly BindableProperty PositionSelectingCommandProperty = BindableProperty.Create(nameof(PositionSelectingCommand), typeof(ICommand), typeof(BaseDetailCarouselView<TViewModel>), null, BindingMode.TwoWay);

        #endregion

        #region Bindings

        public ICommand PositionSelectingCommand
        {
            get => (ICommand) GetValue(PositionSelectingCommandProperty);
            set => SetValue(PositionSelectingCommandProperty, value);
        }

        /// <summary>
        /// Forwards the interface member to the element's own WidthRequest.
        /// </summary>
        double INavigationView<TViewModel>.WidthRequest { get => base.WidthRequest; set => base.WidthRequest = value; }

        #endregion


        #region Private

        /// <summary>
        /// Resource keys read by SetDataTemplate; subclasses can point them at other entries.
        /// </summary>
        protected string VerticalTemplate { get; set; } = "VerticalTemplate";

        protected string HorizontalTemplate { get; set; } = "HorizontalTemplate";

        /// <summary>
        /// Null until SetCarouselView runs, so every method that uses it needs that call first.
        /// </summary>
        protected CarouselViewControl CarouselViewControl { get; set; }

        #endregion

        #region Commands

        private ICommand _bounceCarouselViewCommand { get; set; }

        #endregion

        #endregion

        #region Methods

        #region Private

        /// <summary>
        /// Acts only on Android. Phones end up Horizontal and other idioms Vertical, the same
        /// values SetCarouselView sets. The first assignment switches to the opposite value so the
        /// second is a real change, not a repeat.
        /// </summary>
        protected void ReloadCarouselView()
        {
            if (Device.RuntimePlatform != Device.Android)
            {
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                CarouselViewControl.Orientation = IsPhone
                ? CarouselViewOrientation.Vertical
                : CarouselViewOrientation.Horizontal;
                CarouselViewControl.Orientation = IsPhone
                ? CarouselViewOrientation.Horizontal
                : CarouselViewOrientation.Vertical;
            });
        }

        private void OnCarouselViewSizeChanged(object sender, EventArgs e)
        {
            ReloadCarouselView();
        }

        /// <summary>
        /// Fires while the carousel still holds the old position, and ignores every other property.
        /// The command gets a null parameter and runs only when CanExecute(null) allows it.
        /// </summary>
        private void OnCarouselViewPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName != nameof(CarouselView.FormsPlugin.Abstractions.CarouselViewControl.Position))
            {
                return;
            }

            if (PositionSelectingCommand != null)
            {
                if (PositionSelectingCommand.CanExecute(null))
                {
                    PositionSelectingCommand.Execute(null);
                }
            }
        }

        #endregion

        #region Protected 

        /// <summary>
        /// Call with a non-null control after ViewModel is set, since each binding captures
        /// ViewModel as its source when it is built.
        /// </summary>
        protected virtual void SetCarouselView(CarouselViewControl carouselView)
        {
            CarouselViewControl = carouselView;

            CarouselViewControl.InterPageSpacing = 10;
            CarouselViewControl.Orientation = IsPhone
                ? CarouselViewOrientation.Horizontal
                : CarouselViewOrientation.Vertical;
            CarouselViewControl.VerticalOptions = LayoutOptions.FillAndExpand;
            CarouselViewControl.HorizontalOptions = LayoutOptions.FillAndExpand;
            // Every idiom except Tablet animates page transitions.
            CarouselViewControl.AnimateTransition = Device.Idiom != TargetIdiom.Tablet;

            CarouselViewControl.SizeChanged += OnCarouselViewSizeChanged;
            CarouselViewControl.PropertyChanging += OnCarouselViewPropertyChanging;

            var positionSelectedCommandBinding = new Binding("PositionSelectedCommand") { Source = ViewModel };
            CarouselViewControl.SetBinding(CarouselViewControl.PositionSelectedCommandProperty, positionSelectedCommandBinding);

            var positionSelectingCommandBinding = new Binding(nameof(PositionSelectingCommand)) { Source = ViewModel };
            // Binds this view's own property, which OnCarouselViewPropertyChanging reads, not a
            // property of the control.
            SetBinding(PositionSelectingCommandProperty, positionSelectingCommandBinding);

            var positionBinding = new Binding("Position") { Source = ViewModel };
            CarouselViewControl.SetBinding(CarouselViewControl.PositionProperty, positionBinding);

            var itemsSourceBinding = new Binding("ItemsSource") { Source = ViewModel };
            CarouselViewControl.SetBinding(CarouselViewControl.ItemsSourceProperty, itemsSourceBinding);

            SetDataTemplate();
        }

        /// <summary>
        /// The content of one item of a view's default template; a view that builds its template
        /// in code overrides it, and the base has none.
        /// </summary>
        protected virtual object CreateDefaultDataTemplate()
        {
            return null;
        }

        protected override void SetBindings()
        {
            base.SetBindings();

            // Because the lambda is async, executing the command returns at its first await rather
            // than after the animation.
            _bounceCarouselViewCommand = new Command(async () =>
            {
                await BounceCarouselView();
            });
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(Orientation):
                    break;

                default:
                    break;
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// A non-null template is applied as given. With null, HorizontalTemplate wins only if
        /// rotation is allowed, the device is a phone, Orientation is one of the three landscape
        /// values and the key exists. So a phone in LandscapeLeft gets it, while a tablet in
        /// landscape gets VerticalTemplate. If no key matches, ItemTemplate stays as it was.
        /// </summary>
        public void SetDataTemplate(DataTemplate template = null)
        {
            if (template == null)
            {
                var landscapes = new List<DeviceOrientation> {DeviceOrientation.Landscape, DeviceOrientation.LandscapeLeft, DeviceOrientation.LandscapeRight};
                if (CanRotate && IsPhone && landscapes.Contains(Orientation) && Resources.ContainsKey(HorizontalTemplate))
                {
                    template = (DataTemplate)Resources[HorizontalTemplate];
                }
                else if (Resources.ContainsKey(VerticalTemplate))
                {
                    template = (DataTemplate) Resources[VerticalTemplate];
                }
            }

            if (template != null)
            {
                CarouselViewControl.ItemTemplate = template;
            }
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// After a 200 ms pause, TranslationX goes linearly from 0 to -100 in 200 ms. The finished
        /// callback then starts a 600 ms BounceOut from -100 back to 0, so the return begins only
        /// when the slide ends.
        /// </summary>
        private async Task BounceCarouselView()
        {
            await Task.Delay(200);

            var start = 0;
            var end = -100;
            var animate = new Animation(d =>
            {
                CarouselViewControl.TranslationX = d;
            }, start, end);

            animate.Commit(CarouselViewControl, "BounceInAnimation", 1, 200, Easing.Linear, (length, result) =>
            {
                animate = new Animation(d =>
                {
                    CarouselViewControl.TranslationX = d;
                }, end, start, Easing.BounceOut);

                animate.Commit(CarouselViewControl, "BounceOutAnimation", 16, 600);
            });
        }

        #endregion

        #region Page View Methods

        public override void OnAppearing()
        {
            base.OnAppearing();
        }

        #endregion

        #endregion
    }
}
