/*
 * Drives a diagnostics screen: it loads device diagnostic data, tells whether the session is
 * logged in, checks connectivity and content retrieval, and sends the data on request. Initialize
 * fills Data first, then pushes its extra entries through a bound AddFieldCommand and starts both
 * checks; a 30-second timer repeats the connectivity check until the view model is disposed. Both
 * checks run on the main thread and report through the flag properties. Extra entries are added
 * once, either at Initialize or later when AddFieldCommand is bound.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Core.Interfaces;
using Shared.Core.Service.Response;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System;

namespace Shared.Core.ViewModels
{
    public class DiagnosticsViewModel : BaseViewModel
    {
        private bool _isValidSession;
        /// <summary>
        /// Both in-progress flags start true, so the screen shows the checks as pending before the
        /// first check posts its work.
        /// </summary>
        private bool _isCheckingConnectivity = true;
        private bool _isConnected;
        private bool _isRetrievingContent = true;
        private bool _contentRetrieved;
        private IDiagnosticData _data;
        /// <summary>
        /// Set after the first entry is passed to AddFieldCommand; blocks later calls to AddFields
        /// from adding the entries twice.
        /// </summary>
        private bool _didAddFields;

        private readonly IDeviceHelper _deviceHelper;
        private readonly IDiagnosticsService _diagnosticsService;
        private readonly ISession _session;

        public ICommand AddFieldCommand
        {
            get => (ICommand)GetValue(AddFieldCommandProperty);
            set => SetValue(AddFieldCommandProperty, value);
        }
        /// <summary>
        /// Two-way bindable with a null default; setting it raises a property change that
        /// OnPropertyChanged uses to retry AddFields.
        /// </summary>
        public static readonly BindableProperty AddFieldCommandProperty =
            BindableProperty.Create(nameof(AddFieldCommand), typeof(ICommand), typeof(DiagnosticsViewModel),
                defaultValue: null, defaultBindingMode: BindingMode.TwoWay);

        public bool IsValidSession
        {
            get { return _isValidSession; }
            set { SetValue(ref _isValidSession, value); }
        }

        public bool IsCheckingConnectivity
        {
            get { return _isCheckingConnectivity; }
            set { SetValue(ref _isCheckingConnectivity, value); }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set { SetValue(ref _isConnected, value); }
        }

        public bool IsRetrievingContent
        {
            get { return _isRetrievingContent; }
            set { SetValue(ref _isRetrievingContent, value); }
        }

        public bool ContentRetrieved
        {
            get { return _contentRetrieved; }
            set { SetValue(ref _contentRetrieved, value); }
        }

        public IDiagnosticData Data
        {
            get => _data;
            set
            {
                if (_data != value)
                {
                    _data = value;
                    OnPropertyChanged(nameof(Data));
                }
            }
        }

        public ICommand SendDiagnosticsCommand { get; set; }

        public DiagnosticsViewModel(IDeviceHelper deviceHelper, IDiagnosticsService diagnosticsService, ISession session)
        {
            _deviceHelper = deviceHelper;
            _diagnosticsService = diagnosticsService;
            _session = session;
        }

        protected override async Task Initialize()
        {
            await base.Initialize();

            Data = _deviceHelper.GetDiagnosticData();

            // True only for session states at or above LoggedInGuid in Models.SessionStatus.
            IsValidSession = _session.SessionStatus >= Models.SessionStatus.LoggedInGuid;

            AddFields(Data.AdditionalProperties);

            CheckConnectivity();
            CheckContentRetrieval();

            // Returning false stops the timer once the view model is disposed; returning true
            // keeps the 30-second check repeating.
            Device.StartTimer(new TimeSpan(0, 0, 30), () =>
            {
                if (DidDispose)
                    return false;

                CheckConnectivity();
                return true;
            });
        }

        /// <summary>
        /// If the command is null or refuses every entry, nothing is added and the flag stays
        /// false, so a later call can try again; once any entry runs, the loop still finishes the
        /// rest.
        /// </summary>
        private void AddFields(ICollection<IDiagnosticEntry> fields)
        {
            if (_didAddFields)
                return;

            foreach (var field in fields)
            {
                if (AddFieldCommand?.CanExecute(field) ?? false)
                {
                    AddFieldCommand.Execute(field);
                    _didAddFields = true;
                }
            }
        }

        void CheckConnectivity()
        {
            // Wait returns once the work is queued on the main thread, not when the check ends, so
            // IsConnected changes later.
            Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    IsCheckingConnectivity = true;
                    IsConnected = (bool)await _diagnosticsService.CheckConnectivityAsync();
                    IsCheckingConnectivity = false;
                });
            }).Wait();
        }

        void CheckContentRetrieval()
        {
            Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    IsRetrievingContent = true;

                    // Handlers are attached before the check starts so a result raised during it
                    // is not missed; each call adds another pair.
                    _diagnosticsService.WebViewFailed += (sender, e) =>
                    {
                        ContentRetrieved = false;
                        IsRetrievingContent = false;
                    };

                    _diagnosticsService.WebViewSuccess += (sender, e) =>
                    {
                        ContentRetrieved = true;
                        IsRetrievingContent = false;
                    };

                    await _diagnosticsService.CheckContentRetrievalAsync();
                });
            }).Wait();
        }

        protected override void SetCommands()
        {
            base.SetCommands();

            // Exceptions from sending are caught here and not rethrown, so the command ends
            // quietly on failure.
            SendDiagnosticsCommand = new Command(async () =>
            {
                try
                {
                    await OnSendDiagnosticsAsync();
                }
                catch (Exception)
                {
                }
            });
        }

        public async Task OnSendDiagnosticsAsync()
        {
            IsBusy = true;
            _layoutManager.ShowSpinner();

            // The finally block hides the spinner and clears IsBusy even when SendAsync throws.
            try
            {
                await _diagnosticsService.SendAsync(Data);
            }
            finally
            {
                _layoutManager.HideSpinner();
                IsBusy = false;
            }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Covers the case where AddFieldCommand is bound after Initialize has loaded Data; the
            // Data check skips this when the binding comes first.
            if (propertyName == nameof(AddFieldCommand) && Data != null)
            {
                AddFields(Data.AdditionalProperties);
            }
        }
    }
}
