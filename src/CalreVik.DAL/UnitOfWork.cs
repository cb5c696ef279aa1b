using System;
using System.Collections.Generic;
using CalreVik.Framework.DAL.EF6.UnitOfWork;
using CalreVik.Framework.DAL.Types;
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.DAL
{
    /// <summary>
    /// The unit of work implementation for EF6.
    /// <see cref="IGenericCreateUpdateRepository{TEntity}"/>
    /// </summary>
    public sealed class UnitOfWork<TContext>
        : IUnitOfWork<TContext>
        where TContext
        : DbContext, new()
    {
        #region Private fields
        /// <summary>
        /// EF DbContext object
        /// </summary>
        private readonly TContext _context;

        /// <summary>
        /// The repositories dictionary
        /// </summary>
        private Dictionary<Type, object> _repositories;

        /// <summary>
        /// Is disposed
        /// </summary>
        private bool _disposed;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public UnitOfWork(CalreVikContextProvider contextProvider)
        {
            // A missing provider and a provider that yields no context both end in the same
            // ArgumentNullException below.
            var context = contextProvider?.GetContextInstance<TContext>() ?? null;
            _context = (context != null)
                ? context
                : throw new ArgumentNullException("contextProvider");
        }
        #endregion
        #region IUnitOfWork<TContext> members
        /// <summary>
        /// Gets the specified repository for the <typeparamref name="TEntity"/>.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <returns></returns>
        public IGenericCreateUpdateRepository<TEntity> Repository<TEntity>()
            where TEntity : class, IKeyedEntity
        {
            // The dictionary is created on first request, so a unit of work that never asks for a
            // repository never allocates it.
            if (_repositories == null)
                _repositories = new Dictionary<Type, object>();
            var type = typeof(TEntity);

            // Each entity type gets one repository per unit of work. Later calls return the cached
            // instance, which shares this unit of work's context.
            if (!_repositories.ContainsKey(type))
                _repositories[type] = new GenericCreateUpdateRepository<TEntity>(_context);

            return (IGenericCreateUpdateRepository<TEntity>)_repositories[type];
        }        
        /// <summary>
        /// Saves all pending changes
        /// </summary>
        public void Commit()
        {
            // Uses the bulk save extension, so every repository handed out by this unit of work is
            // saved in one call.
            _context.BulkSaveChanges();
        }
        #endregion
        #region Dispose methods
        /// <summary>
        /// Disposes the current object
        /// </summary>
        /// <param name="disposing">Whether or not to dispose of the object from the code.</param>
        private void Dispose(bool disposing)
        {
            // Only the first call releases anything. Later calls leave the cleared cache and the
            // disposed context alone.
            if (!_disposed)
            {
                if (disposing)
                {
                    _repositories?.Clear();
                    // Disposing the context also invalidates every repository cached above,
                    // because they were built on it.
                    _context.Dispose();
                }
            }
            _disposed = true;
        }
        /// <summary>
        /// Disposes the current object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Nothing is left for a finalizer to do once managed resources are released.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
