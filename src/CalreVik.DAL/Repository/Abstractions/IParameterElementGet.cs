namespace CalreVik.DAL.Repository.Abstractions
{
    /// <summary>
    /// Shared lookup by internal name, mixed into repositories whose elements carry such a name.
    /// </summary>
    public interface IParameterElementGet<TEntity> where TEntity : class
    {
        /// <summary>
        /// Returns the element by his internal name
        /// </summary>
        /// <param name="internalName"></param>
        /// <returns></returns>
        public TEntity GetByInternalName(string internalName);
    }
}
