/*
 * Holds one Autofac container for the application, built from a builder and exposed through a
 * static property for resolving services.
 */
using Autofac;
using System.Web;

namespace QuasaNex.Interface
{
    public static class ServiceLocator
    {
        public static IContainer Container { get; private set; }
        /// <summary>
        /// Container stays null until this runs, and a later call builds the given builder and
        /// replaces the previous container.
        /// </summary>
        public static void SetContainer(ContainerBuilder builder)
        {
            Container = builder.Build();
        }
    }
}
