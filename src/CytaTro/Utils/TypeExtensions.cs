namespace CytaTro.Utils
{
    using System;
    using System.Linq;
    using System.Reflection;

    public static class TypeExtensions
    {
        /// <summary>
        /// The ObjectTypeName constant that a type declares, or the type's name when it has none.
        /// </summary>
        public static string RoyalObjectTypeName(Type type)
        {
            FieldInfo field = type.GetField("ObjectTypeName", BindingFlags.Public | BindingFlags.Static);
            return field == null ? type.Name : (string)field.GetValue(null);
        }

        /// <summary>
        /// The concrete classes of the assembly that implement or derive from T.
        /// </summary>
        public static Type[] GetTypesThatImplement<T>(this Assembly assembly)
        {
            return assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t)).ToArray();
        }

        /// <summary>
        /// A new instance made with the type's parameterless constructor, or null when it is not a T.
        /// </summary>
        public static T InstantiateType<T>(this Type type) where T : class
        {
            return Activator.CreateInstance(type) as T;
        }
    }
}
