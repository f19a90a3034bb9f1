using System.Collections.Generic;
using Shared.Core.Models;
using Shared.Core.Interfaces;
using Shared.Core.Service.Response;
using Shared.Core.Helpers;

using Newtonsoft.Json;

namespace Shared.Core.Services.Response
{
    /// <summary>
    /// Handels deserialization of known API error response
    /// </summary>
    public class RestApiResponse<TResponse> : IApiResponse<TResponse>
        where TResponse : class, new()
    {
        SessionStatus _status = SessionStatus.Valid;
        List<EventMessage> _messages = new List<EventMessage>();
        bool _hasError = false;
        string _redirectUrl = null;
        int _maintenanceStatus = 0;
        string _cookieName = null;

        /// <summary>
        /// Flag if there is a error in the result
        /// </summary>
        public bool HasError
        {
            get
            {
                return _hasError;
            }
        }

        /// <summary>
        /// Session status determining the user <see cref="SessionStatus"/>
        /// </summary>
        public SessionStatus SessionStatus
        {
            get
            {
                return _status;
            }
        }

        /// <summary>
        /// Parsed events from deserialized response
        /// </summary>
        public List<EventMessage> Messages
        {
            get
            {
                return _messages;
            }
        }

        /// <summary>
        /// Url used to redirect when SessionStatus is not valid
        /// </summary>
        public string RedirectUrl
        {
            get
            {
                return _redirectUrl;
            }
        }

        /// <summary>
        /// Flag telling use that interface has session status
        /// </summary>
        public bool HasSessionStatus
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// AppMaintenance status in the Response envelope
        /// </summary>
        public int MaintenanceStatus
        {
            get
            {
                return _maintenanceStatus;
            }
        }

        /// <summary>
        /// The cookie name
        /// </summary>
        public string CookieName
        {
            get
            {
                return _cookieName;
            }
        }

        /// <summary>
        /// Handles wrapping raw bytes into a Base64 TResponse object
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public TResponse Handle(byte[] bytes, bool isSuccess = true)
        {
            TResponse myResponse = default(TResponse);

            // Only an exact Base64 TResponse gets the bytes; any other type returns null.
            if (typeof(TResponse) == typeof(Base64))
            {
                Base64 base64 = new Base64();
                base64.Bytes = bytes;
                myResponse = base64 as TResponse;
            }

            // An empty string is passed so that the success or failure path still runs; on success
            // deserializing empty text gives null, and myResponse keeps the wrapped bytes.
            Handle(string.Empty, isSuccess);

            return myResponse;
        }

        /// <summary>
        /// Messages are appended, so the top-level message comes first, then each detail message in
        /// order; empty messages are skipped.
        /// </summary>
        void HandleError(string responseString)
        {
            _hasError = true;
            // Deserializing an empty or non-JSON body gives null or throws a JsonException, which
            // is left for the caller to handle.
            var errorResponse = JsonConvert.DeserializeObject<RestApiErrorResponse>(responseString);
            if (errorResponse != null)
            {
                if (!string.IsNullOrEmpty(errorResponse.Message))
                {
                    _messages.Add(new EventMessage{Message = errorResponse.Message});
                }

                if (errorResponse.Details != null)
                {
                    foreach (RestApiErrorDetail detail in errorResponse.Details)
                    {
                        if (!string.IsNullOrEmpty(detail.Message))
                        {
                            _messages.Add(new EventMessage{Message = detail.Message});
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles deserializng the error object into messages and known API object to TResponse object 
        /// </summary>
        /// <param name="responseString"></param>
        /// <returns></returns>
        public TResponse Handle(string responseString, bool isSuccess = true)
        {
            TResponse myResponse = default(TResponse);

            try
            {
                // On a failure status the body is read only as an error, never as TResponse, and
                // null is returned.
                if (isSuccess)
                {
                    myResponse = JsonConvert.DeserializeObject<TResponse>(responseString);
                }
                else
                {
                    HandleError(responseString);
                }
            }
            catch (JsonException e)
            {
                AppCenterHelper.TrackError(e);

                // Service did not return the expected data, so pass through the erorr response object instead
                try
                {
                    HandleError(responseString);
                }
                catch (JsonException)
                {
                    _hasError = true;
                }
            }
            return myResponse;
        }


    }
}
