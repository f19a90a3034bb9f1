/*
 * A Json.NET contract resolver that behaves like the default one, except that a member serialized
 * under the BindableObject BindingContext name is never written. This leaves a Xamarin.Forms
 * object's binding context out of its JSON. A shared static instance lets callers reuse one
 * resolver and its contract cache.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Reflection;
using Xamarin.Forms;

namespace Shared.Core.Helpers
{
    public class GenericJsonContractResolver : DefaultContractResolver
    {
        public static readonly GenericJsonContractResolver Instance = new GenericJsonContractResolver();

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            if (property.PropertyName == BindableObject.BindingContextProperty.PropertyName)
                property.ShouldSerialize = o => false;

            return property;
        }
    }
}
