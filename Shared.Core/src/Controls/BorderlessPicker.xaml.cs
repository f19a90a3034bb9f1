namespace Shared.Core.Controls
{
    using System.Runtime.CompilerServices;

    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
}
