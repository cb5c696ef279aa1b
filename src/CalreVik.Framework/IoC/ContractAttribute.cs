namespace CalreVik.Framework.IoC
{
    /// <summary>
    /// Marks an interface as a service contract resolved through the container
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, Inherited = false)]
    public class ContractAttribute : Attribute
    {
    }
}
