/*
 * Shapes of the JSON error body: a top-level code, message and target, plus an optional list of
 * details.
 */
using System.Collections.Generic;
using Shared.Core.Models;
using Shared.Core.Interfaces;
using Shared.Core.Service.Response;
using Shared.Core.Helpers;
using Newtonsoft.Json;

namespace Shared.Core.Services.Response
{
    public class RestApiErrorResponse : RestApiErrorDetail
    {
        /// <summary>
        /// Null when the body has no details.
        /// </summary>
        public IList<RestApiErrorDetail> Details { get; set; }
    }

    public class RestApiErrorDetail
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public string Target { get; set; }
    }
}
