/*
 * Writes and deletes entities of one type through EF Core; each public call takes a context from
 * the provider, prepares it, attaches the given entities, calls SaveChanges once and disposes the
 * context. Save and SaveList pass entities through AppendEntityToModel, which picks Added or
 * Modified from IsNew, and then through ValidateEntries, which throws before anything is written.
 * Delete and DeleteList skip validation and only mark entities Deleted. Each method returns the
 * count SaveChanges reports, which includes related records tracked with the entity.
 */
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.Types;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace CalreVik.Framework.DAL.EF6
{
    public abstract class CreateUpdateRepositoryBase<TContext, TEntity> : ReadDataRepositoryBase<TContext, TEntity>, ICreateUpdateDataRepository<TEntity>
        where TContext : DbContext, new()
        where TEntity : class, IKeyedEntity
    {
        /// <summary>
        /// All instances share one NLog logger named EFQueries; saves log at Trace level and
        /// deletes at Debug level.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger("EFQueries");

        protected CreateUpdateRepositoryBase(IContextProvider contextProvider) : base(contextProvider) { }

        public virtual int Save(TEntity entity)
        {
            var dbContext = _contextProvider.GetContextInstance<TContext>();

            try
            {
                PrepareContext(dbContext);

                AppendEntityToModel(dbContext, entity);

                // Validation runs after the entity graph is attached, so related entities reached
                // through navigation properties are checked too, and a failure throws before
                // SaveChanges.
                ValidateEntries(dbContext);
                var rslt = dbContext.SaveChanges();

                if (Logger.IsTraceEnabled)
                {
                    Logger.Trace("Updated " + rslt + " entities of type " + typeof(TEntity).Name + " and their related records");
                }

                return rslt;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The context is disposed on both success and failure; each call works only on the
                // context it obtained at its start.
                dbContext?.Dispose();
            }
        }



        private void ValidateEntries(TContext dbContext)
        {
            // Only Added and Modified entries are checked, so entities that graph traversal
            // attached as Unchanged are skipped.
            var entitiesToValidate = dbContext.ChangeTracker.Entries().Where(e => e.State == EntityState.Added || e.State == EntityState.Modified).ToList();

            var validationResults = new List<EntityValidationResult>();

            foreach (var entityEntry in entitiesToValidate)
            {
                var memberNamesValidationResults = new List<System.ComponentModel.DataAnnotations.ValidationResult>();

                // Passing true makes the validator check every property attribute, such as
                // StringLength or Range, not only Required; all failures for one entity go into a
                // single EntityValidationResult.
                if (!Validator.TryValidateObject(entityEntry.Entity, new ValidationContext(entityEntry.Entity), memberNamesValidationResults, true))
                {
                    validationResults.Add(new EntityValidationResult(entityEntry, memberNamesValidationResults));
                }
            }

            if (validationResults.Any())
            {
                throw new FormattedDbEntityValidationException(validationResults);
            }
        }



        /// <summary>
        /// Updates or saves all entities within the given list, iwth minimum queries.
        /// </summary>
        /// <param name="entities">The entities to save.</param>
        public virtual int SaveList(IEnumerable<TEntity> entities)
        {
            try
            {
                // One context and one SaveChanges serve the whole sequence, so all entities are
                // written in one transaction and a single invalid entity stops the entire batch;
                // with nothing tracked the result is 0.
                using var dbContext = _contextProvider.GetContextInstance<TContext>();
                PrepareContext(dbContext);
                foreach (var entity in entities)
                {
                    AppendEntityToModel(dbContext, entity);
                }

                ValidateEntries(dbContext);

                var rslt = dbContext.SaveChanges();

                if (Logger.IsTraceEnabled)
                {
                    Logger.Trace("Updated " + rslt + " entities of type " + typeof(TEntity).Name + " and their related records");
                }

                return rslt;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Delete the given entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>Number of record deleted</returns>
        public virtual int Delete(TEntity entity)
        {
            var dbContext = _contextProvider.GetContextInstance<TContext>();

            try
            {
                PrepareContext(dbContext);
                // Attach tracks the detached entity as Unchanged and Remove then moves it to
                // Deleted, so the DELETE is built from the entity's key.
                dbContext.Set<TEntity>().Attach(entity);
                dbContext.Set<TEntity>().Remove(entity);

                var rslt = dbContext.SaveChanges();

                if (Logger.IsDebugEnabled)
                    Logger.Debug("Deleted " + rslt + " entities of type " + typeof(TEntity).Name + " and their related records");

                return rslt;
            }
            finally
            {
                dbContext?.Dispose();
            }
        }

        /// <summary>
        /// Delete the given entities.
        /// </summary>
        /// <param name="entities">The entities.</param>
        public int DeleteList(List<TEntity> entities)
        {
            var dbContext = _contextProvider.GetContextInstance<TContext>();

            try
            {
                PrepareContext(dbContext);

                foreach (var entity in entities)
                {
                    // DbContext.Remove attaches a detached entity itself before marking it
                    // Deleted, so no separate Attach is needed here; unlike Delete, this method is
                    // not virtual.
                    dbContext.Remove(entity);
                }

                var rslt = dbContext.SaveChanges();

                if (Logger.IsDebugEnabled)
                    Logger.Debug("Deleted " + rslt + " entities of type " + typeof(TEntity).Name + " and their related records");

                return rslt;
            }
            finally
            {
                dbContext?.Dispose();
            }
        }



        private void AppendEntityToModel(TContext dbContext, TEntity entity)
        {
            var entry = dbContext.Entry<TEntity>(entity);
            // Entities the context already tracks keep their current state and are left untouched.
            if (entry.State == EntityState.Detached)
            {
                // New entities end in the Added state, so SaveChanges issues an insert for them.
                if (entity.IsNew) //Means added to model 
                {
                    dbContext.Set<TEntity>().Attach(entity);
                    dbContext.Set<TEntity>().Add(entity);
                }
                else
                {
                    dbContext.Set<TEntity>().Attach(entity);
                    // Existing entities are marked Modified, which flags every property as
                    // changed, so SaveChanges writes all columns rather than only the edited ones.
                    dbContext.Entry<TEntity>(entity).State = EntityState.Modified;
                }
            }
        }

    }
}
