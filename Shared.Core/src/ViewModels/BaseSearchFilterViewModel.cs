/*
 * Keeps a list of active filter toggles in step with a bound list of default toggles, and passes
 * the bound Model to an externally supplied FiltersUpdatedCommand once the selection settles.
 * Toggle taps and search-text changes go through a Guid-keyed timer, so only the last change
 * within 500 ms commits, while SearchCommand commits at once. Commit needs Init to be true and
 * _canUpdate to be set. The first successful commit sets _initialCommit, which changes how
 * defaults are re-applied: before it every enabled default is added, after it only the first
 * enabled one. Toggles must be a non-null IList before ClearFilters or ToggleFilterCommand run,
 * because both cast it directly.
 */
using Shared.Core.Interfaces;
using Shared.Core.Views;
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Shared.Core.ViewModels
{
    public class BaseSearchFilterViewModel<TFilter> : BaseViewModel, ISearchFilterViewModel<TFilter>
        where TFilter : class
    {
        #region Private Properties

        /// <summary>
        /// Gates UpdateFilters, SearchCommand and Commit; debounce completion, a toggle tap, a
        /// clear and a committing default-toggle pass all set it back to true.
        /// </summary>
        protected bool _canUpdate = true;

        /// <summary>
        /// Stored as object, but every use casts it to IList, so the consumer must assign a list.
        /// </summary>
        private object _toggles;

        private ICommand _filtersUpdatedCommand;

        /// <summary>
        /// Stays false until Commit first runs FiltersUpdatedCommand; an IsEnabled change on a
        /// default toggle resets it.
        /// </summary>
        private bool _initialCommit;

        private ICommand _searchTextChangedCommand;

        /// <summary>
        /// Only the timer whose key still matches this value runs its callback.
        /// </summary>
        private Guid _debounce;

        /// <summary>
        /// Builds a new list on each read, so the before and after snapshots in ToggleFilterCommand
        /// are separate copies, not the same live list.
        /// </summary>
        private IList<object> _castToggles => ((IList)Toggles).Cast<object>().ToList();

        /// <summary>
        /// Each call replaces the key, so earlier timers fire but see a mismatch. Example with two
        /// calls 200 ms apart and a 500 ms delay: the first timer at 500 ms sees the second key and
        /// does nothing; the second timer at 700 ms runs the callback. The delay never drops below
        /// 5 ms.
        /// </summary>
        private void Debounce(int debounce, Action callback = null)
        {
            var key = Guid.NewGuid();
            _debounce = key;

            Device.StartTimer(TimeSpan.FromMilliseconds(Math.Max(5, debounce)), () => 
            {
                if(_debounce == key)
                {
                    _canUpdate = true;
                    callback?.Invoke();
                }

                // Returning false stops the timer from repeating.
                return false;
            });
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            switch (propertyName)
            {
                // A command bound after toggles were filled commits at once, so it receives the
                // current Model.
                case "FiltersUpdatedCommand":
                    if (Toggles == null)
                    {
                        return;
                    }

                    if (((IList)Toggles).Count > 0)
                    {
                        Commit();
                    }
                    break;
                case "DefaultToggles":
                    if (DefaultToggles != null && DefaultToggles.Any())
                    {
                        // Defaults that arrive before Init are left alone; the Init callback
                        // applies them on the false-to-true change.
                        if (!Init)
                        {
                            return;
                        }

                        TrySetDefaultToggle(!_initialCommit);
                    }
                    break;
            }

        }
        #endregion

        #region Bindable Properties

        public static readonly BindableProperty DefaultTogglesProperty = BindableProperty.Create(propertyName: nameof(DefaultToggles), returnType: typeof(IList<SearchToggle>), declaringType: typeof(BaseSearchFilterViewModel<TFilter>), defaultValue: default(IList<SearchToggle>), defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ModelProperty = BindableProperty.Create(propertyName: nameof(Model), returnType: typeof(TFilter), declaringType: typeof(BaseSearchFilterViewModel<TFilter>), defaultValue: default(TFilter), defaultBindingMode: BindingMode.OneWayToSource);

        /// <summary>
        /// Only the false-to-true transition applies the defaults and commits; switching back to
        /// false does nothing.
        /// </summary>
        public static readonly BindableProperty InitProperty = BindableProperty.Create(propertyName: nameof(Init), returnType: typeof(bool), declaringType: typeof(BaseSearchFilterViewModel<TFilter>), defaultValue: false, defaultBindingMode: BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) => 
        {
            var viewModel = bindable as BaseSearchFilterViewModel<TFilter>;

            var wasInit = (bool)oldValue;
            var isInit = (bool)newValue;
            if(!wasInit && isInit)
            {
                viewModel.TrySetDefaultToggle(true);
            }
        });

        public IList<SearchToggle> DefaultToggles
        {
            get { return (IList<SearchToggle>)GetValue(DefaultTogglesProperty); }
            set { SetValue(DefaultTogglesProperty, value); }
        }

        public TFilter Model
        {
            get { return (TFilter)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public bool Init
        {
            get { return (bool)GetValue(InitProperty); }
            set { SetValue(InitProperty, value); }
        }
        #endregion

        #region Public Properties

        public object Toggles
        {
            get { return _toggles; }
            // Raises a change only when the reference differs, so code that changes the list in
            // place raises OnPropertyChanged itself.
            set 
            {
                if (_toggles != value)
                {
                    _toggles = value;
                    OnPropertyChanged(nameof(Toggles));
                }
            }
        }


        public ICommand FiltersUpdatedCommand
        {
            get { return _filtersUpdatedCommand; }
            set 
            {
                if(_filtersUpdatedCommand != value)
                {
                    _filtersUpdatedCommand = value;
                    OnPropertyChanged(nameof(FiltersUpdatedCommand));
                }
            }
        }

        #endregion

        #region Commands

        public ICommand ToggleFilterCommand { get; set; }


        public ICommand ClearFiltersCommand { get; set; }


        public ICommand SearchCommand { get; set; }

        
        public ICommand SearchTextChangedCommand 
        {
            get { return _searchTextChangedCommand; }
            set 
            {
                if(_searchTextChangedCommand != value)
                {
                    _searchTextChangedCommand = value;
                    OnPropertyChanged(nameof(SearchTextChangedCommand));
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Declared with new, so it hides the base member; it commits the defaults only if nothing
        /// has been committed yet.
        /// </summary>
        protected new void Initialize()
        {
            TrySetDefaultToggle(!_initialCommit);
        }

        protected override void SetCommands()
        {
            base.SetCommands();

            // The text argument is not read; each call restarts the 500 ms timer, so only a pause
            // in typing leads to a commit.
            SearchTextChangedCommand = new Command((
            Action<object>)((text) =>
            {
                var debounce = 500;
                Debounce(debounce, () => 
                {
                    Commit(debounce);
                });
            }));

            SearchCommand = new Command(delegate (object search)
            {
                if (!_canUpdate)
                {
                    return;
                }

                Commit();
            });

            // _canUpdate is set first so UpdateFilters does not bail out. Example: toggles [A]
            // with A an enabled default; tapping A removes it, the empty list is refilled with A,
            // before and after are equal, and no commit is scheduled.
            ToggleFilterCommand = new Command(delegate (object filter)
            {
                _canUpdate = true;
                var before = _castToggles;
                UpdateFilters(filter);
                var after = _castToggles;

                var unchanged = before.SequenceEqual(after);
                if (!unchanged)
                {
                    var debounce = 500;
                    Debounce(debounce, () => 
                    {
                        Commit(debounce);
                    });                    
                }

            });

            ClearFiltersCommand = new Command<object>(ClearFilters);
        }

        /// <summary>
        /// Clears the list in place; defaults are re-applied without a commit only when the
        /// argument is the boolean true. The change is raised by hand because the list reference
        /// stays the same.
        /// </summary>
        private void ClearFilters(object setDefaultToggle)
        {
            ((IList)Toggles).Clear();
            _canUpdate = true;

            if(setDefaultToggle is bool && (bool)setDefaultToggle == true)
            {
                TrySetDefaultToggle(false);
            }

            OnPropertyChanged(nameof(Toggles));
        }

        /// <summary>
        /// When a default toggle's IsEnabled flips, the list is rebuilt from all enabled defaults
        /// and committed again.
        /// </summary>
        private void OnTogglePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "IsEnabled":
                    ClearFilters(false);
                    _initialCommit = false;
                    TrySetDefaultToggle(true);
                    break;
            }
        }

        /// <summary>
        /// Attempts to set the default toggle.
        /// Defaults to only one toggle enabled.
        /// </summary>
        protected void TrySetDefaultToggle(bool commit=false)
        {
            if(Toggles == null)
            {
                return;
            }

            var toggles = Toggles as IList;
            if (toggles.Count <= 0)
            {
                if (DefaultToggles?.Count > 0)
                {
                    if (!_initialCommit)
                    {
                        foreach (var defaultToggle in DefaultToggles)
                        {
                            // Removing the handler before adding it keeps repeated passes from
                            // attaching it more than once.
                            defaultToggle.PropertyChanged -= OnTogglePropertyChanged;
                            defaultToggle.PropertyChanged += OnTogglePropertyChanged;
                            if (defaultToggle.IsEnabled)
                            {
                                toggles.Add(defaultToggle.Toggle);
                            }
                        }
                    } else
                    {
                        // Example: defaults A and B are both enabled. Before the first commit the
                        // list becomes [A, B]; after a commit and a clear it becomes [A].
                        var enabled = DefaultToggles.FirstOrDefault(x => x.IsEnabled);
                        if (enabled != null)
                        {
                            toggles.Add(enabled.Toggle);
                        }
                    }
                    
                    OnPropertyChanged(nameof(Toggles));
                }
            }

            // Commits whenever one is requested and the list is non-empty, even if nothing was
            // added here.
            if (commit && toggles.Count > 0)
            {
                _canUpdate = true;
                Commit();
            }
        }

        /// <summary>
        /// Flips membership of the value. TrySetDefaultToggle is called without a commit, so an
        /// emptied list is refilled from the defaults.
        /// </summary>
        protected virtual void UpdateFilters(object value)
        {
            if (!_canUpdate || value == null || Toggles == null)
            {
                return;
            }

            var toggles = Toggles as IList;
            if (toggles.Contains(value))
            {
                toggles.Remove(value);
            }
            else
            {
                toggles.Add(value);
            }

            TrySetDefaultToggle();
            OnPropertyChanged(nameof(Toggles));
        }

        /// <summary>
        /// All four conditions must hold; the same Model is passed to both CanExecute and Execute.
        /// </summary>
        protected void Commit(int debounce = 300)
        {
            if (Init && FiltersUpdatedCommand != null && FiltersUpdatedCommand.CanExecute(Model) && _canUpdate)
            {            
                FiltersUpdatedCommand.Execute(Model);

                _initialCommit = true;
            }
        }
        #endregion
    }
}
