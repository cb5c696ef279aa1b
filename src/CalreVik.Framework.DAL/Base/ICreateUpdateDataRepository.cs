using System.Collections.Generic;

namespace CalreVik.Framework.DAL.Base
{
    /// <summary>
    /// Write access to one table; each call saves in its own context.
    /// </summary>
    public interface ICreateUpdateDataRepository<TEntity> where TEntity : class
    {
        int Save(TEntity entity);

        int SaveList(IEnumerable<TEntity> entities);

        int Delete(TEntity entity);

        int DeleteList(List<TEntity> entities);
    }
}
