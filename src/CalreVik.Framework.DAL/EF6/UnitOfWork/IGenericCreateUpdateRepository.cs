using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;

namespace CalreVik.Framework.DAL.EF6.UnitOfWork
{
    public interface IGenericCreateUpdateRepository<TEntity> where TEntity : class, IKeyedEntity
    {
        /// <summary>
        /// Adds the entities to the unit of work's context; they are written by its Commit.
        /// </summary>
        void SaveList(IEnumerable<TEntity> entities);
    }
}
