namespace CalreVik.Framework.Abstractions
{
    /// <summary>
    /// Interface template for a generic adapter class
    /// </summary>
    public interface IAdapter<T>
    {
        /// <summary>
        /// Returns the adapted form of whatever the implementation wraps.
        /// </summary>
        T Adapt();
    }
}
