/*
 * Bindable base class with change-notifying setters: a generic one for backing fields,
 * reflection-based ones that set a property from a PropertyInfo, a name or a lambda expression,
 * and ApplyFrom, which copies matching public properties from another object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Shared.Core.Interfaces;
using Xamarin.Forms;

namespace Shared.Core.Models
{
    public abstract class ExtendedBindableObject : BindableObject, IBindableObject
    {
        protected void SetValue<T>(ref T backingField, T value, [CallerMemberName] string propertyName = null)
        {
            // Uses the type's default equality, so assigning an equal value raises no event.
            if (EqualityComparer<T>.Default.Equals(backingField, value))
                return;

            backingField = value;
            OnPropertyChanged(propertyName);
        }

        public void ApplyFrom(object model, bool force = false)
        {
            if (model == null)
                return;

            // DeclaredOnly limits both sides to properties declared on their own runtime type, so
            // inherited ones such as Id and Key are not copied.
            var flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public;
            var modelProperties = model.GetType().GetProperties(flags);
            foreach (var prop in modelProperties)
            {
                var objProp = GetType().GetProperty(prop.Name, flags);
                if (objProp != null && objProp.PropertyType == prop.PropertyType)
                {
                    var v = prop.GetValue(model);
                    // Null collections are skipped unless force is set, so existing lists are
                    // kept, while nulls for other property types are copied; strings count as
                    // IEnumerable, so a null string is skipped too.
                    if (force || v != null || !typeof(IEnumerable).IsAssignableFrom(prop.PropertyType))
                        SetValue(objProp, v);
                }
            }
        }

        private void SetValue(PropertyInfo propertyInfo, object value)
        {
            if (propertyInfo == null)
                return;

            // Read-only properties are skipped without an error.
            if (!propertyInfo.CanWrite)
                return;

            propertyInfo.SetValue(this, value);
            // The event fires even when the new value equals the old one, unlike the generic
            // SetValue.
            OnPropertyChanged(propertyInfo.Name);
        }

        public void SetValue(string propertyName, object value)
        {
            // Looks the property up by name and by the value's runtime type as its type, so value
            // must not be null.
            var prop = GetType().GetProperty(propertyName, value.GetType());
            SetValue(prop, value);
        }

        public void SetValue<T>(Expression<Func<T>> expr)
        {
            if (expr == null)
                return;

            // The body must be a member access such as () => other.Name; the expression is
            // compiled and invoked for the value, which is then written to this object's property
            // with the same name.
            var prop = ((MemberExpression)expr.Body).Member;
            var callExpr = expr.Compile();

            var objProp = GetType().GetProperty(prop.Name);
            SetValue(objProp, callExpr());
        }

        #region IBindableObject Members

        object IBindableObject.BindingContext
        {
            get { return BindingContext; }
            set { BindingContext = value; }
        }

        #endregion
    }
}
