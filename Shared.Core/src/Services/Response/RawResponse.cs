using System;
using System.Collections.Generic;
using Shared.Core.Interfaces;
using Shared.Core.Models;

namespace Shared.Core.Services.Response
{
    /// <summary>
    /// Wraps a reply body unparsed in a Base64 model instead of reading an envelope.
    /// </summary>
    public class RawResponse<TResponse> : IApiResponse<TResponse>
        where TResponse : Base64, new()
    {
        bool _hasError = false;
        SessionStatus _status = SessionStatus.Valid;
        List<EventMessage> _messages = new List<EventMessage>();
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

        public RawResponse() { }


        /// <summary>
        /// TResponse must be Base64 itself; for a subclass the "as" cast returns null.
        /// </summary>
        public TResponse Handle(string responseString, bool isSuccess = true)
        {
            Base64 base64 = new Base64();

            base64.String = responseString;
            // The error flag comes only from the caller's isSuccess, since the body is not
            // inspected.
            _hasError = !isSuccess;

            return base64 as TResponse;
        }

        public TResponse Handle(byte[] bytes, bool isSuccess = true)
        {
            // Byte replies are not wrapped here and always yield null.
            return default(TResponse);
        }
    }
}
