/*
 * Declares validation state for a bindable object that raises change notifications: Valid and
 * Dirty are settable, and Pristine is read-only.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace Shared.Core.Interfaces
{
    public interface IValidatableObject : IBindableObject, INotifyPropertyChanged
    {
        bool Valid { get; set; }
        bool Dirty { get; set; }
        bool Pristine { get; }
    }
}
