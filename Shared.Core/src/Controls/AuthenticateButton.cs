using Shared.Core.Events;
using Shared.Core.Models.Enums;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// Event handler delegate for authenticate status button changes
    /// </summary>
    public delegate void AuthenticateStatusEventHandler(object sender, AuthenticateStatusEventArgs e);

    /// <summary>
    /// Event handler delegate for authenticate status button enabled changes
    /// </summary>
    public delegate void AuthenticateButtonEnabledEventHandler(object sender, AuthenticateButtonEnabledEventArgs e);
}
