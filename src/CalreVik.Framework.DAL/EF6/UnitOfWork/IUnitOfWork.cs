using CalreVik.Framework.DAL.Types;
using Microsoft.EntityFrameworkCore;
using System;

namespace CalreVik.Framework.DAL.EF6.UnitOfWork
{
    /// <summary>
    /// Several repositories sharing one context; nothing is written before Commit.
    /// </summary>
    public interface IUnitOfWork<TContext> : IDisposable where TContext : DbContext, new()
    {
        IGenericCreateUpdateRepository<TEntity> Repository<TEntity>() where TEntity : class, IKeyedEntity;

        void Commit();
    }
}
