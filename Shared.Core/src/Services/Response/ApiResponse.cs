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
    public class ApiResponse<TResponse>: IApiResponse<TResponse>
        where TResponse : class, new()
    {
        /// <summary>
        /// Defaults describe a valid, error-free session until Handle has read an envelope.
        /// </summary>
        SessionStatus _status = SessionStatus.Valid;
        List<EventMessage> _messages = new List<EventMessage>();
        bool _hasError = false;
        string _redirectUrl = null;
        int _maintenanceStatus = 0;
        string _cookieName = null;

        ApiResponseMessage<TResponse> _response;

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
        /// The cookie name returned by the device initialization response
        /// </summary>
        public string CookieName
        {
            get
            {
                // Only valid after Handle on an instance whose TResponse is
                // DeviceInitializeResponse; for any other TResponse the cast yields null and
                // reading Data throws.
                return ((object)_response as ApiResponseMessage<DeviceInitializeResponse>).Data.CookieName;
            }
        }

        public ApiResponse(){}

        /// <summary>
        /// Manages mapping the reponse string into the desired known Error objects or List<EventMessage>
        /// </summary>
        /// <param name="responseString"></param>
        /// <returns></returns>
        public TResponse Handle(string responseString, bool isSuccess = true)
        {
            // The isSuccess flag is ignored here; every reply, success or failure, must carry the
            // Status envelope, or reading Status below throws.
            _response = JsonConvert.DeserializeObject<ApiResponseMessage<TResponse>>(responseString);
            // Messages is replaced, not appended to, so each Handle call shows only the latest
            // reply's events.
            _messages = _response.Status.Messages;
            _hasError = !_response.Status.Success;
            // The numeric status in the envelope is cast straight to SessionStatus, so server
            // values must match the enum's numbers.
            _status = (SessionStatus)_response.Status.Status;
            _redirectUrl = _response.Status.NewUrl;
            _maintenanceStatus = _response.Status.MaintenanceStatus;

            return _response.Data;
        }

        public TResponse Handle(byte[] bytes, bool isSuccess = true)
        {
            throw new TrackedException("", ExceptionType.NotImplemented);
        }
    }
}
