/*
 * Hosts a master view and a detail view beneath a navigation header. When LayoutManager.IsPhone is
 * false they sit side by side; on phones the detail slides over the master. On first parenting it
 * builds the header and children, gives both view models one shared toggle command, and sets child
 * bounds from the layout manager's size. Toggle animates the detail, swaps visibility and
 * IsShowing flags, rebinds the header title and forwards appearing and disappearing calls.
 * OnAppearing subscribes to orientation changes so each one redraws, and OnDisappearing
 * unsubscribes.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Rectangle = Xamarin.Forms.Rectangle;
using Microsoft.AppCenter.Analytics;
using Shared.Core.Controls;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class MasterDetailView : AbsoluteLayout, INavigationObject
    {
        /// <summary>
        /// The header is rewired only when the value goes from null to a command and the header
        /// already exists. If the header is built later, BuildLayout wires it instead. A change
        /// from one command to another leaves the header calling the command it first captured.
        /// </summary>
        public static readonly BindableProperty BackCommandProperty = BindableProperty.Create("BackCommand", typeof(ICommand), typeof(MasterDetailView), null, propertyChanged: (bindable, oldValue, newValue) => {
            var view = bindable as MasterDetailView;
            if (oldValue == null && newValue != null && view._header != null)
                view.WireBackCommand((ICommand)newValue);
        });

        /// <summary>
        /// Replaces the header's default back action, which toggles, and hides the menu.
        /// OnCompleted is raised with a null callback whether or not cmd could execute.
        /// </summary>
        void WireBackCommand(ICommand cmd)
        {
            _header.IsMenuVisible = false;
            _header.BackCommand = new Command(() => {
                if (cmd != null && cmd.CanExecute(null))
                    cmd.Execute(null);
                RaiseCompleted(null);
            });
        }

        /// <summary>
        /// Only meaningful on phones. It decides PresentedView, the header title, menu visibility
        /// and where Draw places the detail.
        /// </summary>
        bool _detailIsShowing;
        /// <summary>
        /// Blocks a second Toggle while an animation is still running.
        /// </summary>
        bool _isToggling;
        public NavigationHeaderView _header;
        protected readonly ILayoutManager _layoutManager;
        protected readonly IDeviceHelper _deviceHelper;

        public ICommand BackCommand
        {
            get { return (ICommand)GetValue(BackCommandProperty); }
            set { SetValue(BackCommandProperty, value); }
        }

        public event EventHandler<GenericEventArgs> OnCompleted;
        public void RaiseCompleted(object callback)
        {
            var completedEvent = new GenericEventArgs(callback);
            if (OnCompleted != null)
                OnCompleted(this, completedEvent);
        }

        public IMasterView<BindableObject> Master { get; set; }
        public IDetailView<BindableObject> Detail { get; set; }
        public INavigationView<BindableObject> PresentedView
        {
            // Null when both views are displayed, since neither one alone is presented.
            get { return _displayBoth ? null : (_detailIsShowing ? (INavigationView<BindableObject>)Detail : Master); }
        }

        public ICommand ToggleCommand { get; set; }

        bool _displayBoth { get { return !LayoutManager.IsPhone; } }
        /// <summary>
        /// Example: width 800, layout height 1000, header ContainerHeight 60. On a tablet
        /// _childWidth is 400, left bounds are (0,60,400,940) and right bounds are
        /// (400,60,400,940). On a phone _childWidth is 800, so the right bounds start at x=800,
        /// just past the visible width.
        /// </summary>
        double _childWidth { get { return _displayBoth ? (_width / 2) : _width; } }
        double _width { get { return _layoutManager.Width; } }
        double _height { get { return _layoutManager.Height - _header.ContainerHeight; } }
        bool _isPortrait { get { return _layoutManager.IsPortrait; } }
        double _aspectRatio { get { return 1; } }
        bool _hasMenu { get { return _displayBoth || !_detailIsShowing; } }
        string _title { get { return (_displayBoth || !_detailIsShowing) ? Master.Title : Detail.Title; } }
        Rectangle _leftBounds { get { return new Rectangle(0, _header.ContainerHeight, _childWidth, _height); } }
		Rectangle _rightBounds { get { return new Rectangle(_childWidth, _header.ContainerHeight, _childWidth, _height * ((_displayBoth && _isPortrait) ? _aspectRatio : 1)); } }

        public bool CanRotate
        {
			// With a single presented view, only that view decides. Assignments are ignored.
			get { return _displayBoth ? (Master.CanRotate && Detail.CanRotate) : PresentedView.CanRotate; }
			set { }
        }
        public string Title { get; set; }
        public bool CanDisappear { get; set; } = true;

        public MasterDetailView()
        {
			// Services come from the global container, so it must be built before this view is
			// constructed.
			_layoutManager = AppContainer.Container.Resolve<ILayoutManager>();
            _deviceHelper = AppContainer.Container.Resolve<IDeviceHelper>();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // The header doubles as an "already initialized" marker, so re-parenting does not
            // build the children twice.
            if (_header == null)
                Initialize();
        }

        /// <summary>
        /// Returns false on tablets or while a toggle is in progress, and true once a toggle
        /// completes.
        /// </summary>
        public virtual async Task<bool> Toggle()
        {
            if (_displayBoth)
                return false;
            if (_isToggling)
                return false;

            INavigationView<BindableObject> outgoing = Master, incoming = Detail;

            if (_detailIsShowing)
            {
                outgoing = Detail; incoming = Master;
            }

            outgoing?.OnDisappearing();
            // The incoming view is made visible before the slide so it shows during the animation.
            incoming.IsVisible = true;
            _isToggling = true;
            // The finally clears the guard even if the animation throws. In that case the
            // exception propagates and no state below is flipped.
            try
            {
                await Transition();
            }
            finally
            {
                _isToggling = false;
            }
            outgoing.IsVisible = false;

            // The flag flips only after the animation, because Transition reads the old value to
            // choose its target.
            _detailIsShowing = !_detailIsShowing;
            Master.IsShowing = !_detailIsShowing;
            Detail.IsShowing = _detailIsShowing;

            // The binding is recreated because PresentedView now refers to the other view.
            _header.SetBinding(NavigationHeaderView.TitleProperty, new Binding("Title") { Source = PresentedView });
			_header.IsMenuVisible = _hasMenu;

			incoming?.OnAppearing();
            // The boolean argument's meaning depends on ILayoutManager.SetOrientation.
            _layoutManager.SetOrientation(DeviceOrientation.Portrait,false); // force it into portrait
            return true;
        }

        /// <summary>
        /// Only the detail moves. Showing it slides it from the right bounds to the left bounds,
        /// over the master; hiding it slides it back. SetLayoutBounds keeps that position on later
        /// layout passes, and RaiseChild keeps the detail on top.
        /// </summary>
        async Task Transition()
        {
            ContentView detail = (ContentView)Detail;
            Rectangle bounds = _rightBounds;

            if (!_detailIsShowing)
                bounds = _leftBounds;

            await detail.LayoutTo(bounds, 300, Easing.Linear);
            AbsoluteLayout.SetLayoutBounds(detail, bounds);
            RaiseChild(detail);
        }

        private double _prevWidth = -1, _prevHeight = -1;

        /// <summary>
        /// Both view models must implement the cast interfaces, or an InvalidCastException is
        /// thrown. Each view model's toggled event is routed to the other's handler.
        /// </summary>
        protected virtual void SetBindings()
        {
            ToggleCommand = new Command(async () =>
            {
                await Toggle();
            });

            IMasterViewModel master = (IMasterViewModel)Master.ViewModel;
            IDetailViewModel detail = (IDetailViewModel)Detail.ViewModel;

            master.ToggleMasterDetailCommand = ToggleCommand;
            master.MasterDetailToggled += detail.OnMasterDetailToggled;
            detail.ToggleMasterDetailCommand = ToggleCommand;
            detail.MasterDetailToggled += master.OnMasterDetailToggled;
        }

        void OnOrientationChanged(object sender, OrientationChangeEventArgs e)
        {
            Draw();
        }

        NavigationHeaderView BuildHeader()
        {
            // By default the back button toggles back to the master. WireBackCommand replaces this
            // when BackCommand is set.
            return new NavigationHeaderView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                IsVisible = true,
                IsMenuVisible = _hasMenu,
                Title = _title,
                MenuCommand = new Command(_layoutManager.ShowMenu),
                BackCommand = new Command(async () =>
                {
                    await Toggle();
                })
            };
        }

        void BuildLayout()
        {
            BackgroundColor = (Color)App.GetResourceValue("BackgroundColor");
            _header = BuildHeader();
            if (BackCommand != null)
                WireBackCommand(BackCommand);

            // Children added later draw above earlier ones, so the detail initially covers the
            // master.
            Children.Add(_header);
            Children.Add((ContentView)Master);
            Children.Add((ContentView)Detail);
        }

        public void OnDisappearing()
        {
            // Pairs with OnAppearing's subscription, so repeated appear and disappear cycles do
            // not stack handlers.
            _layoutManager.OrientationChanged -= OnOrientationChanged;

            Master?.OnDisappearing();
            Detail?.OnDisappearing();
        }

        public void OnAppearing()
        {
            _layoutManager.OrientationChanged += OnOrientationChanged;

            Master?.OnAppearing();
            // On phones the detail gets OnAppearing only through Toggle.
            if(_displayBoth)
                Detail?.OnAppearing();
        }

        public void Draw()
        {
            // On Android, drawing is queued on the main thread instead of running inline.
            if (Device.RuntimePlatform == Device.Android)
            {
                Device.BeginInvokeOnMainThread(InternalDraw);
                return;
            }
            InternalDraw();
        }

        void InternalDraw()
        {
            // Twice the layout width leaves room for the detail's off-screen right bounds on
            // phones.
            WidthRequest = _width * 2;
            HeightRequest = _height;
            if (LayoutManager.IsPhone)
            {
                ((ContentView)Master).Padding = new Thickness(0, 0, 0, 0);
            }

            AbsoluteLayout.SetLayoutBounds((ContentView)Master, _leftBounds);
            AbsoluteLayout.SetLayoutFlags((ContentView)Master, AbsoluteLayoutFlags.None);

            // A phone showing the detail places it over the master at the left bounds.
            AbsoluteLayout.SetLayoutBounds((ContentView)Detail, LayoutManager.IsPhone && _detailIsShowing ? _leftBounds : _rightBounds);
            AbsoluteLayout.SetLayoutFlags((ContentView)Detail, AbsoluteLayoutFlags.None);

            // On phones _childWidth equals _width, so the header spans the full width either way.
            AbsoluteLayout.SetLayoutBounds(_header, new Rectangle(0, 0, LayoutManager.IsPhone ? _childWidth : _width, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(_header, AbsoluteLayoutFlags.None);

            if (_detailIsShowing)
                RaiseChild((ContentView)Detail);

            // On a phone with the detail showing, Master.IsShowing is set true first and then
            // reset to false below.
            Master.IsShowing = true;
            if (_displayBoth)
            {
                Detail.IsShowing = true;
            }
            else if (!_displayBoth && _detailIsShowing)
            {
                Master.IsShowing = false;
                Detail.IsShowing = true;
            }
        }

        MasterDetailView Initialize()
        {
            // BuildLayout must run first: SetBindings and Draw both use _header. Master and Detail
            // must already be assigned when the view is parented.
            BuildLayout();
            SetBindings();
            Draw();

            return this;
        }
    }
}
