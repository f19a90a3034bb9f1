/*
 * Carries the outcome of a mobile API call: HTTP method, error flag and type, messages, session
 * status, maintenance status and a redirect URL. ValidateResponse derives the error fields from an
 * HttpResponseMessage status code.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace Shared.Core.Models
{
    public class MobileResponse
    {
        public HttpMethod Method;
        public bool HasError { get; set; }
        public bool HasSessionStatus { get; set; }
        public ResponseErrorType ErrorType { get; set; }
        public List<EventMessage> Messages { get; set; }

        private SessionStatus _sessionStatus;

        /// <summary>
        /// Any assignment, null included, sets HasSessionStatus to true; this setter never clears
        /// it, so the flag records that a value was assigned, not that one is present.
        /// </summary>
        public SessionStatus SessionStatus
        {
            get
            {
                return _sessionStatus;
            }

            set
            {
                _sessionStatus = value;
                HasSessionStatus = true;
            }
        }

        public int MaintenanceStatus { get; set; }

        public string RedirectUrl { get; set; }

        /// <summary>
        /// Validates a Http Resonse isntance and updates the ErrorType accordingly.
        /// </summary>
        /// <param name="resp">Http resposne to validate.</param>
        public void ValidateResponse(HttpResponseMessage resp)
        {
            switch (resp.StatusCode)
            {
                case HttpStatusCode.OK:
                    HasError = false;
                    ErrorType = ResponseErrorType.Success;
                    break;
                case HttpStatusCode.RequestTimeout:
                    ErrorType = ResponseErrorType.NetworkTimeout;
                    HasError = true;
                    break;
                default:
                    HasError = true;
                    ErrorType = ResponseErrorType.NetworkError;
                    break;
            }
        }
    }
}
