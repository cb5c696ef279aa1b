using CalreVik.Framework.DAL.Types;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;

namespace CalreVik.Framework.DAL.EF6.UnitOfWork
{
    /// <summary>
    /// Repository over a context shared by a unit of work: it only attaches entities, the unit of
    /// work saves them.
    /// </summary>
    public class GenericCreateUpdateRepository<TEntity> : IGenericCreateUpdateRepository<TEntity>
        where TEntity : class, IKeyedEntity
    {
        private readonly DbContext _context;

        public GenericCreateUpdateRepository(DbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// New entities are added, the others marked Modified; entities already tracked keep
        /// their state.
        /// </summary>
        public void SaveList(IEnumerable<TEntity> entities)
        {
            foreach (var entity in entities)
            {
                if (_context.Entry(entity).State != EntityState.Detached)
                    continue;

                if (entity.IsNew)
                    _context.Set<TEntity>().Add(entity);
                else
                    _context.Entry(entity).State = EntityState.Modified;
            }
        }
    }
}
