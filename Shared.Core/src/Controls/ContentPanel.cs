using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// A panel the layout manager places over the main content for one ViewTarget. Close runs the
    /// close action the layout manager registered, which animates the panel away and removes it.
    /// </summary>
    public class ContentPanel : ContentView, IDisposable
    {
        Func<ContentPanel, Task> _closeAction;

        public ViewTarget ViewTarget { get; set; }

        public bool IsOpen { get; set; }

        public void RegisterClose(Func<ContentPanel, Task> closeAction)
        {
            _closeAction = closeAction;
        }

        /// <summary>
        /// With no registered action the panel is only hidden and marked closed.
        /// </summary>
        public async void Close()
        {
            if (_closeAction != null)
            {
                await _closeAction(this);
                return;
            }

            IsVisible = false;
            IsOpen = false;
        }

        public void Dispose()
        {
            _closeAction = null;
        }
    }
}
