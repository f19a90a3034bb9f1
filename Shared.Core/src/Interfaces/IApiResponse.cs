/*
 * Parses a raw API response, given as text or bytes, into a TResponse and exposes its error,
 * session, message and redirect details.
 */
using System.Collections.Generic;
using Shared.Core.Models;

namespace Shared.Core.Interfaces
{
    /// <summary>
    /// TResponse must be a class with a parameterless constructor.
    /// </summary>
    public interface IApiResponse<TResponse> where TResponse : class, new()
    {
        bool HasError { get; }
        SessionStatus SessionStatus { get; }
        List<EventMessage> Messages { get; }
        string RedirectUrl { get; }
        bool HasSessionStatus { get; }
        int MaintenanceStatus { get; }
        string CookieName { get; }

        /// <summary>
        /// isSuccess defaults to true when omitted, for both the text and byte forms.
        /// </summary>
        TResponse Handle(string responseString, bool isSuccess = true);
        TResponse Handle(byte[] bytes, bool isSuccess = true);
    }
}
