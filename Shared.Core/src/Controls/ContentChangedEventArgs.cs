/*
 * Event data that holds a Xamarin.Forms View and an INavigationObject; both are settable and stay
 * null until assigned.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Autofac;
using Shared.Core.Interfaces;

namespace Shared.Core.Controls
{
    public class ContentChangedEventArgs : EventArgs
    {
        public View View { get; set; }

        public Shared.Core.Interfaces.INavigationObject INavigationObject { get; set; }
    }
}
