/*
 * SDK end notifier for one profile request: on completion it records the result's status and
 * session ID on the owning service, then forwards the ID to the optional callback.
 */
namespace SolviNia.Droid
{
    using System;

    using global::Shared.Droid.Bindings.SolviNia;

    using Java.Lang;

    internal class ProfileCompletionNotifier : global::Java.Lang.Object, IEndNotifier
    {
        private Action<string> _callback;
        private SolviNiaService _service;

        public ProfileCompletionNotifier(global::SolviNia.Droid.SolviNiaService service, Action<string> callback = null)
        {
            _callback = callback;
            _service = service;
        }

        public void Complete(Profile.Result result)
        {
            _service.SetStatus(result.Status);

            if (result != null && result.SessionID != null)
            {
                // A null session ID leaves the ID already set by ProfileDevice in place.
                _service.SessionId = result.SessionID;
            }

            this._callback?.Invoke(result?.SessionID);
        }
    }
}
