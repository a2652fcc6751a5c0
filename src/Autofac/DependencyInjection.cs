/*
 * Builds one Autofac container lazily, on first access to Container. It scans the types of every
 * loaded, non-dynamic assembly and registers each concrete class that carries RegisterAttribute
 * itself. EditorManager scans the same LoadedTypes to find editors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Autofac
{
    /// <summary>
    /// The container every service is resolved from, built once on first use from every class
    /// marked [Register] in the loaded assemblies, the hosting program's included.
    /// </summary>
    public static class DependencyInjection
    {
        /// <summary>
        /// Lazy's default mode runs Build only once, even under concurrent first access; if Build
        /// throws, later accesses throw the same exception again.
        /// </summary>
        private static readonly Lazy<IContainer> _container = new Lazy<IContainer>(Build);

        public static IContainer Container => _container.Value;

        internal static IEnumerable<Type> LoadedTypes()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => !assembly.IsDynamic)
                .SelectMany(assembly =>
                {
                    try
                    {
                        return assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        // Types that failed to load come back as null entries; the rest are kept,
                        // so one bad type does not hide its whole assembly.
                        return e.Types.Where(type => type != null).ToArray();
                    }
                });
        }

        private static IContainer Build()
        {
            var builder = new ContainerBuilder();
            foreach (var type in LoadedTypes().Where(type => type.IsClass && !type.IsAbstract))
            {
                // false: an attribute on a base class does not register a derived class.
                var attribute = type.GetCustomAttribute<RegisterAttribute>(false);
                if (attribute == null) continue;

                var registration = builder.RegisterType(type);
                // With a service type, the class resolves only as that keyed service; otherwise it
                // resolves as each interface it implements, not as the class itself.
                if (attribute.ServiceType != null)
                    registration.Keyed(attribute.Key, attribute.ServiceType);
                else
                    registration.AsImplementedInterfaces();
                if (attribute.Singleton) registration.SingleInstance();
            }
            return builder.Build();
        }
    }
}
