using System;

namespace Autofac
{
    /// <summary>
    /// Marks a class for the container: registered as each interface it implements, or, where a
    /// service type and key are given, as that keyed service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute()
        {
        }

        public RegisterAttribute(Type serviceType, string key)
        {
            ServiceType = serviceType;
            Key = key;
        }

        public Type ServiceType { get; }

        public string Key { get; }

        /// <summary>
        /// One shared instance; otherwise each resolve makes a new one.
        /// </summary>
        public bool Singleton { get; set; }
    }
}
