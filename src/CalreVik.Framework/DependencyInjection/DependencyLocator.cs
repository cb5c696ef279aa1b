using Autofac;

namespace CalreVik.Framework.DependencyInjection
{
    /// <summary>
    /// Gives access to the application's container to code that can't receive its dependencies
    /// by injection. The host hands the container over once it is built.
    /// </summary>
    public static class DependencyLocator
    {
        public static ILifetimeScope Container { get; private set; }

        public static void SetContainer(ILifetimeScope container)
        {
            Container = container;
        }
    }
}
