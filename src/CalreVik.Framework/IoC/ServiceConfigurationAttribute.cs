using CalreVik.Framework.Net;

namespace CalreVik.Framework.IoC
{
    /// <summary>
    /// Declares the contract a class is served under and how long an instance lives
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ServiceConfigurationAttribute : Attribute
    {
        public ServiceConfigurationAttribute(Type serviceType)
        {
            ServiceType = serviceType;
        }

        public Type ServiceType { get; }

        public ServiceLifetime Lifetime { get; set; }
    }
}
