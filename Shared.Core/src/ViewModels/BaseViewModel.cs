/*
 * Base for view models: bindable orientation, mode, disappear flag and title, plus plain busy,
 * loading and lifecycle flags. The constructor runs SetBindings and then SetCommands, and derived
 * classes override these hooks to add their own bindings and commands. The base SetCommands wires
 * InitializeCommand and DisposeCommand to the virtual async Initialize and Dispose. Initialize
 * subscribes to orientation changes from _layoutManager and copies each new orientation into
 * Orientation, and Dispose unsubscribes. RaiseCompleted wraps any callback object in
 * GenericEventArgs and passes it to OnCompleted subscribers.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Shared.Core.Controls;

namespace Shared.Core.ViewModels
{
    /// <summary>
    /// Common base for view models: orientation tracking, busy and loading flags, and init/dispose
    /// run through commands.
    /// </summary>
    public class BaseViewModel : ExtendedBindableObject, INavigationViewModel
    {
        /// <summary>
        /// OneWayToSource, so values set here flow out to the bound target. It reads Portrait until
        /// the first orientation event arrives.
        /// </summary>
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(propertyName: nameof(Orientation), returnType: typeof(DeviceOrientation), declaringType: typeof(BaseViewModel), defaultValue: DeviceOrientation.Portrait, defaultBindingMode: BindingMode.OneWayToSource);

        /// <summary>
        /// TwoWay, so the view and this view model can both change the mode; View is the starting
        /// value.
        /// </summary>
        public static readonly BindableProperty ModeProperty = BindableProperty.Create(propertyName: nameof(Mode), returnType: typeof(ActionMode), declaringType: typeof(BaseViewModel), defaultValue: ActionMode.View, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Defaults to true and, like Orientation, only pushes values out to the bound target.
        /// </summary>
        public static readonly BindableProperty CanDisappearProperty = BindableProperty.Create(propertyName: nameof(CanDisappear), returnType: typeof(bool), declaringType: typeof(BaseViewModel), defaultValue: true, defaultBindingMode: BindingMode.OneWayToSource);

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(propertyName: nameof(Title), returnType: typeof(string), declaringType: typeof(BaseViewModel), defaultValue: default(string), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Evaluated once, when the type is first initialised.
        /// </summary>
        private static bool _isPhone = Device.Idiom == TargetIdiom.Phone;

        private bool _didDispose;

        private bool _didInit;

        private bool _isBusy;

        private bool _isLoading;

        public DeviceOrientation Orientation 
        {
            get { return (DeviceOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public ActionMode Mode
        {
            get
            {
                return (ActionMode)GetValue(ModeProperty);
            }
            set
            {
                SetValue(ModeProperty, value);
            }
        }

        public bool CanDisappear
        {
            get { return (bool)GetValue(CanDisappearProperty); }
            set { SetValue(CanDisappearProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public INavigationView<BindableObject> View { get; set; }

        public ICommand InitializeCommand { get; set; }

        public ICommand DisposeCommand { get; set; }

        /// <summary>
        /// Initialize and Dispose read this property, so a null value makes either command throw
        /// when it runs.
        /// </summary>
        public ILayoutManager _layoutManager { get; set; }

        /// <summary>
        /// Both hooks run before the derived constructor body, so fields it assigns are still unset
        /// inside the overrides; field initialisers have already run.
        /// </summary>
        public BaseViewModel()
        {
            // Both hooks are virtual, so the derived overrides run here even though the derived
            // constructor body has not run yet.
            SetBindings();
            SetCommands();
        }

        /// <summary>
        /// OnPropertyChanged is raised even when SetValue saw no change in value.
        /// </summary>
        private void OnOrientationChanged(object sender, OrientationChangeEventArgs e)
        {
            Orientation = e.NewOrientation;
            OnPropertyChanged(nameof(Orientation));
        }

        protected virtual void SetBindings()
        {

        }

        protected virtual void SetCommands()
        {
            // The async lambda becomes an async void action, so Execute returns at the first await
            // and callers cannot wait for Initialize to finish. Virtual dispatch calls the most
            // derived override.
            InitializeCommand = new Command(async () =>
            {
                await Initialize();
            });

            // Built the same way as InitializeCommand, so Execute returns before Dispose
            // completes.
            DisposeCommand = new Command(async () => 
            {
                await Dispose();
            });
        }

        /// <summary>
        /// _layoutManager must be set before InitializeCommand runs. Dispose removes the same
        /// handler, so pair each Initialize with one Dispose.
        /// </summary>
        protected virtual async Task Initialize()
        {
            _layoutManager.OrientationChanged += OnOrientationChanged;

            DidInit = true;
        }

        protected virtual async Task Dispose()
        {
            // Removing a handler that was never added does nothing, so Dispose is harmless before
            // Initialize.
            _layoutManager.OrientationChanged -= OnOrientationChanged;

            DidDispose = true;
        }
        #region Public Event Handlers

        /// <summary>
        /// Null while nothing is subscribed, which is why RaiseCompleted invokes it with ?.
        /// </summary>
        public event EventHandler<GenericEventArgs> OnCompleted;

        public void RaiseCompleted(object callback)
        {
            GenericEventArgs args = new GenericEventArgs(callback);
            OnCompleted?.Invoke(this, args);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Every instance reads the same static value, fixed on first use of the type.
        /// </summary>
        public bool IsPhone => _isPhone;

        public bool DidDispose
        {
            get { return _didDispose; }
            set { SetValue(ref _didDispose, value); }
        }

        public bool DidInit
        {
            get { return _didInit; }
            set { SetValue(ref _didInit, value); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetValue(ref _isBusy, value); }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetValue(ref _isLoading, value); }
        }
        #endregion
    }
}
