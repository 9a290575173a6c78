// Host side of the engine stand-in: what the editor's inspector does for a scene or prefab, setting a component's
// serialized fields (private [SerializeField] ones too), and reading them back.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Inspector
    {
        static FieldInfo Field(Type type, string field) =>
            Serializer.SerializedFields(type).FirstOrDefault(f => f.Name == field)
            ?? throw new MissingFieldException(type.Name, field);

        /// <summary>Sets the serialized field and gives the object back, so a scene reads as a chain.</summary>
        public static T Wire<T>(this T target, string field, object value)
        {
            var f = Field(target.GetType(), field);
            if (value is System.Collections.IEnumerable list && !(value is string) && f.FieldType != value.GetType() && f.FieldType.IsGenericType)
            {
                var typed = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
                foreach (var item in list) typed.Add(item);
                value = typed;
            }
            else if (value is System.Collections.IEnumerable arr && !(value is string) && f.FieldType.IsArray && f.FieldType != value.GetType())
            {
                var items = arr.Cast<object>().ToArray();
                var typed = Array.CreateInstance(f.FieldType.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) typed.SetValue(items[i], i);
                value = typed;
            }
            f.SetValue(target, value);
            return target;
        }

        public static TValue Read<TValue>(this object target, string field) => (TValue)Field(target.GetType(), field).GetValue(target);
    }
}
