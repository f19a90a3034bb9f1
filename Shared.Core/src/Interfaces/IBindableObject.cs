/*
 * Object that raises property-change notifications, copies values from another model, and sets
 * properties by name or by expression.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Shared.Core.Interfaces
{
    public interface IBindableObject : INotifyPropertyChanged
    {
        void ApplyFrom(object model, bool force = false);
        void SetValue(string propertyName, object value);
        void SetValue<T>(Expression<Func<T>> expr);

        object BindingContext { get; set; }
    }
}
