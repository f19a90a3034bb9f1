/*
 * Decides whether to show a review prompt, acts on the user's choice, and sends written feedback.
 * Two timestamps are kept in device settings as 8-byte tick values, and reading a missing one
 * seeds it with a default. CanDisplayAsync checks the enable flag, then the days since the initial
 * date against a threshold, then the days since the last display against an interval. It then
 * shows an action sheet and records the display time. DisplayAsync opens the given URL in a modal
 * only when CanDisplayAsync returns true. SendFeedback posts the message with the last sign-on
 * token and clears that token on success.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Shared.Core.Controls;
using Shared.Core.Helpers;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Resources;
using Shared.Core.Views;
using Xamarin.Forms;
using HttpMethod = Shared.Core.Models.HttpMethod;

namespace Shared.Core.Services
{
    public class ReviewService : IReviewService
    {
        /// <summary>
        /// Checked first by CanDisplayAsync; while false, no prompt is shown and no dates are read
        /// or written.
        /// </summary>
        private bool _isEnabled = false;
        private readonly ISession _session;
        private readonly IDialogService _dialogService;
        private readonly IDeviceSettings _deviceSettings;
        private readonly ICustomerSettings _customerSettings;
        private readonly ILayoutManager _layoutManager;

        /*
         *  ReviewLastDisplayDate   : Timestamp Of Last Display
         *  ReviewInitialDisplayDate: Timestamp Of User initial Login 
         */
        private readonly string _lastDisplayedKey = "ReviewLastDisplayDate";
        private readonly string _initialDisplayKey = "ReviewInitialDisplayDate";

        public ReviewService(ISession session, IDialogService dialogService, IDeviceSettings deviceSettings, ICustomerSettings customerSettings, ILayoutManager layoutManager)
        {
            _session = session;
            _dialogService = dialogService;
            _deviceSettings = deviceSettings;
            _customerSettings = customerSettings;
            _layoutManager = layoutManager;
        }

        /// <summary>
        /// Both arguments are optional, so a bare call stamps the last-displayed key with the
        /// current time. The date is stored as DateTime.Ticks converted to 8 bytes, and the save
        /// result is returned.
        /// </summary>
        protected bool SetEntry(string key = null, DateTime? date = null)
        {
            key = key ?? _lastDisplayedKey;
            date = date ?? DateTime.Now;

            return _deviceSettings.SaveEntry(key, BitConverter.GetBytes(date.Value.Ticks), DeviceSettings.DeviceDataStoreType.Setting);
        }

        private DateTime? GetEntry(string key, DateTime defaultValue)
        {
            try
            {
                var entry = _deviceSettings.GetEntry(key, DeviceSettings.DeviceDataStoreType.Setting);
                if (entry != null)
                {
                    // Reverses SetEntry's encoding; the rebuilt DateTime has an unspecified Kind.
                    return new DateTime(BitConverter.ToInt64(entry, 0));
                }
                // Setting as a default value
                else if (SetEntry(key, defaultValue))
                {
                    return defaultValue;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as too few stored bytes, is tracked and ends in null, which
                // CanDisplayAsync treats as "do not show".
                AppCenterHelper.TrackError(ex);
            }

            return null;
        }

        protected virtual async Task<bool> CanDisplayAsync(bool skipInitial)
        {
            //If Review prompts is disabled, so we will return false 
            if(!_isEnabled)
            {
                return false;
            }

            // If We are not skipping Initial Checks then we are checking initial setup date. 
            if (!skipInitial)
            {
                var initialDate = GetEntry(_initialDisplayKey, DateTime.Now);
                //If Entry required has not been set then, return false or DateTimeDifference is Less then set days interval to ignore.
                if (initialDate == null || (DateTime.Now.Subtract(initialDate.Value).Days < _customerSettings.Config.ReviewPromptDayThreshold))
                {
                    return false;
                }
            }

            // Defaulting to ten years ago lets a never-shown prompt pass the interval check at
            // once.
            var lastDisplayAt = GetEntry(_lastDisplayedKey, DateTime.Now.AddYears(-10));
            //If Entry required has not been set then, return false or DateTimeDifference is Less then set days interval to ignore.
            if (lastDisplayAt == null || (DateTime.Now.Subtract(lastDisplayAt.Value).Days < _customerSettings.Config.ReviewPromptDayInterval))
            {
                return false;
            }

            var result = await _dialogService.DisplayActionSheet(Strings.DisplayReviewConfirmation, "Close", null, new[]{"Rate our app", "Send us feedback"});
            // The time is stamped whatever the user picks, including Close, so the interval
            // restarts after every shown prompt.
            SetEntry();
            switch(result)
            {
                case "Rate our app":
                    return true;
                case "Send us feedback":
                    // The feedback path falls through to false, so DisplayAsync does not also open
                    // the review URL.
                    _layoutManager.LoadContentPanel(new AppFeedback(), ViewTarget.Modal, AnimationType.Overlay);
                    break;
            }
            return false;
        }

        public virtual async Task<bool> DisplayAsync(bool skipInitial, string url = null)
        {
            // A null URL short-circuits before CanDisplayAsync, so there is no prompt and no dates
            // are written.
            if (url == null || !await CanDisplayAsync(skipInitial))
            {
                return false;
            }

            var closeButtonUri = "app://local?ShowCloseBtn=true";
            _layoutManager.LoadContentPanel(url, ViewTarget.Modal, AnimationType.Overlay, new BridgeActionTask(BridgeAction.NoAction, new Uri(closeButtonUri)));

            return true;
        }

        public virtual async Task<bool> SendFeedback(string feedback)
        {
            bool feedbackSent;
            var message = new ReviewMessageModel()
            {
                Message = feedback,
                SignonToken = App.Current.LastSignOnToken
            };

            var sendResult = await _session.SendApiRequestAsync<Object>(Urls.ReviewSendFeedback, HttpMethod.Post, message);
            // Success needs no error flag and a payload whose text parses as true; any other
            // reply, including false, shows the failure toast.
            if(!sendResult.Item1.HasError && bool.TryParse(sendResult.Item2.ToString(), out feedbackSent) && feedbackSent)
            {
                // The token is cleared only after a confirmed send, so a failed attempt can be
                // retried with it.
                App.Current.LastSignOnToken = null;
                return true;
            }
            else
            {
                _layoutManager.DisplayToast("Error", Strings.ReviewFeedbackFail);
                return false;
            }
        }
    }
}
