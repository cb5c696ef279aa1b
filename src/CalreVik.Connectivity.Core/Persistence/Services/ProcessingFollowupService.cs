/*
 * Reads and writes ProcessingFollowup records in the LiteDB collection of the same name. Each
 * method opens its own database through ILiteDbProvider and disposes it on return, so results are
 * materialized before then. Updates are merges: the stored record is loaded by Id and only the
 * non-null incoming fields replace its values.
 */
using LiteDB;
using CalreVik.Connectivity.Core.Persistence.DbProvider;
using CalreVik.Connectivity.Core.Persistence.Models;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CalreVik.Connectivity.Core.Persistence.Services
{
    public class ProcessingFollowupService : IProcessingFollowupService
    {
        private readonly ILiteDbProvider _liteDbProvider;
        private ILogger _logger = LogManager.GetCurrentClassLogger();

        public ProcessingFollowupService(ILiteDbProvider liteDbProvider)
        {
            _liteDbProvider = liteDbProvider;
        }

        /// <summary>
        /// Insert a processing followup into db
        /// </summary>
        /// <param name="processingFollowup"></param>
        /// <returns>return the id of the newly inserted element if exists</returns>
        public Guid InsertProcessingFollowup(ProcessingFollowup processingFollowup)
        {
            try
            {
                using var db = _liteDbProvider.GetContextInstance();
                
                var col = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");

                // LiteDB returns the stored id as a BsonValue, which is converted to Guid here. An
                // empty Guid Id is replaced by a generated one.
                return col.Insert(processingFollowup);
            }
            catch (Exception e)
            {
                // Only the insert logs before rethrowing; the other methods let exceptions pass
                // unlogged.
                _logger.Error(e);
                throw;
            }
        }

        public void UpdateProcessingFollowup(ProcessingFollowup processingFollowup)
        {
            using var db = _liteDbProvider.GetContextInstance();
            
            var collection = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");

            // An unknown id makes the method return without writing anything and without raising
            // an error.
            var oldProcessingFollowup = GetProcessingFollowupById(processingFollowup.Id);
            if (oldProcessingFollowup != null)
            {
                // Null means "keep". An incoming object with only EndTime and ProcessingStatus set
                // closes the run while StartTime, ResultFilePath and UserLogin stay as stored. Id
                // and ConnectivityName are never changed, and no field can be cleared back to
                // null.
                oldProcessingFollowup.StartTime = processingFollowup.StartTime ?? oldProcessingFollowup.StartTime;
                oldProcessingFollowup.EndTime = processingFollowup.EndTime ?? oldProcessingFollowup.EndTime;
                oldProcessingFollowup.ProcessingStatus = processingFollowup.ProcessingStatus ?? oldProcessingFollowup.ProcessingStatus;
                oldProcessingFollowup.ResultFilePath = processingFollowup.ResultFilePath ?? oldProcessingFollowup.ResultFilePath;
                oldProcessingFollowup.UserLogin = processingFollowup.UserLogin ?? oldProcessingFollowup.UserLogin;
                collection.Update(oldProcessingFollowup);
            }
        }

        public ProcessingFollowup GetProcessingFollowupById(Guid id)
        {
            using var db = _liteDbProvider.GetContextInstance();
            var col = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");

            return col.FindById(id);
        }

        /// <summary>
        /// The results are read in full before the database is disposed on return.
        /// </summary>
        public IEnumerable<ProcessingFollowup> FindProcessingFollowup(Expression<Func<ProcessingFollowup, bool>> predicate)
        {
            using var db = _liteDbProvider.GetContextInstance();
            var col = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");

            return col.Find(predicate).ToList();
        }

        public IEnumerable<ProcessingFollowup> GetAllProcessingFollowup()
        {
            using var db = _liteDbProvider.GetContextInstance();
            
            var col = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");

            // As in the search above, these results are read in full before disposal.
            return col.FindAll().ToList();
        }

        public void DeleteProcessingFollowupById(Guid id)
        {
            using var db = _liteDbProvider.GetContextInstance();
            
            var col = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");

            // Deleting an unknown id does nothing.
            col.Delete(id);
        }


    }
}
