/*
 * Subclasses HybridWebView with an empty constructor and adds no behavior of its own.
 */
using Autofac;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Services;
using Shared.Core.Views.Common;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class AccessibleWebView : HybridWebView
    {
        public AccessibleWebView()
        {
            
        }
    }
}
