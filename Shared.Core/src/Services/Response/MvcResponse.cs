/*
 * Wraps responses whose JSON carries ReturnCode, EventCode, EventMessage, SessionStatus and Data,
 * and exposes them through the shared response interface. Handle(string) must run first. Until
 * then, or if the body deserializes to null, every property that reads _response throws
 * NullReferenceException.
 */
using System.Collections.Generic;
using Shared.Core.Models;
using Shared.Core.Interfaces;
using Shared.Core.Service.Response;
using Newtonsoft.Json;
using Shared.Core.Helpers;

namespace Shared.Core.Services.Response
{
    public class MvcResponse<TResponse> : IApiResponse<TResponse>
        where TResponse : class, new()
    {
        MvcStandardResponse<TResponse> _response;

        public bool HasError
        {
            get
            {
                // Any nonzero ReturnCode counts as an error, negative ones included.
                return _response.ReturnCode != 0;
            }
        }

        public SessionStatus SessionStatus
        {
            get
            {
                return _response.SessionStatus;
            }
        }

        public List<EventMessage> Messages
        {
            get
            {
                // Builds at most one message, and only when EventCode is positive and EventMessage
                // is set.
                if (_response.EventCode > 0 && _response.EventMessage != null)
                {
                    return new List<EventMessage>
                        {
                            new EventMessage
                            {
                                Code = _response.EventCode,
                                Message = _response.EventMessage
                            }
                        };
                }

                // Returns null, not an empty list, when there is no event.
                return null;
            }
        }

        public string RedirectUrl
        {
            get
            {
                return null;
            }
        }

        public bool HasSessionStatus
        {
            get
            {
                // Reports no session status; RedirectUrl, MaintenanceStatus and CookieName
                // likewise return fixed defaults.
                return false;
            }
        }

        public int MaintenanceStatus
        {
            get
            {
                return 0;
            }
        }

        public string CookieName
        {
            get
            {
                return null;
            }
        }

        public TResponse Handle(string responseString, bool isSuccess = true)
        {
            // isSuccess is not read here; errors show only through ReturnCode.
            _response = JsonConvert.DeserializeObject<MvcStandardResponse<TResponse>>(responseString);
            return _response.Data;
        }

        public TResponse Handle(byte[] bytes, bool isSuccess = true)
        {
            throw new TrackedException("", ExceptionType.NotImplemented);
        }
    }
}
