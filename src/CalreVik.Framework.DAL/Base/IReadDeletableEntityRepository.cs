using System.Collections.Generic;

namespace CalreVik.Framework.DAL.Base
{
    /// <summary>
    /// Read access to a table whose rows are deleted logically.
    /// </summary>
    public interface IReadDeletableEntityRepository<TEntity> where TEntity : class
    {
        IList<TEntity> GetAllNonDeleted();
    }
}
