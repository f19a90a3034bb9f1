/*
 * Adds SessionId and ProfileDevice, which takes an optional string callback, to a pre-sign-on
 * service.
 */
using System;
using Shared.Core.Service.Request;

namespace Shared.Core.Interfaces
{
    public interface ISolviNiaService : IPreSignOnService
    {
        string SessionId { get; set; }
        string ProfileDevice(Action<string> callback = null);
    }
}
