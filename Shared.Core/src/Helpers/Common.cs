/*
 * Reflection and serialization helpers. They make a deep copy by a binary round trip and a shallow
 * copy through object's protected MemberwiseClone. They also read a value along a Xamarin.Forms
 * binding's dotted property path, and read a public static field from a type or the nearest base
 * that declares it. The methods are independent and keep no state.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace Shared.Core.Helpers
{
    public static class Common
    {
        public static T DeepCopy<T>(T source)
        {
            // Every object in the source graph must be serializable or BinaryFormatter throws; the
            // copy shares no references with the source.
            using (var ms = new System.IO.MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, source);
                // Rewinds so Deserialize reads from the first serialized byte rather than from the
                // end of the stream.
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }

        public static T CloneObject<T>(this T obj)
            where T : class
        {
            if (obj == null)
                return null;
            // MemberwiseClone is protected on object, so it is reached through reflection with
            // NonPublic. The result is shallow: its reference fields still point at the same
            // objects as the original.
            var method = obj.GetType().GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

            if (method != null)
            {
                return (T)method.Invoke(obj, null);
            }
            else
                return null;
        }

        public static Object GetValue(this Xamarin.Forms.Binding binding)
        {
            // Walks the path from Source one property at a time. For Path "Account.Name" it reads
            // Source.Account, then that value's Name. Each intermediate value must be non-null
            // because GetType is called on it.
            var pathParts = binding.Path.Split('.');
            var current = binding.Source;
            foreach (string prop in pathParts)
            {
                var property = current.GetType().GetProperty(prop);
                // A segment that is not a public property of the current value ends the walk with
                // null.
                if (property == null)
                    return null;
                current = property.GetValue(current);
            }
            return current;
        }

        public static object GetStaticPropertyOfBase(this Type type, string propertyName)
        {
            // Reads a field, not a property. GetValue receives a null target, so only static
            // fields can be read.
            var field = type.GetField(propertyName);
            if (field != null)
                return field.GetValue(null);
            // GetField does not return base-class static fields without flattening. The search
            // therefore climbs BaseType until a match is found, or until object's missing base
            // ends it with null.
            if ((field == null) && (type.BaseType != null))
                return GetStaticPropertyOfBase(type.BaseType, propertyName);
            return null;
        }
    }
}
