/*
 * Reads and writes processing run records in the LiteDB "ProcessingFollowup" collection. Every
 * method opens its own database through the provider and disposes it when the method returns, so
 * nothing is held between calls. Query results are copied into lists before that happens. Updates
 * merge: only fields set in the incoming record overwrite the stored one.
 */
using System;
using CalreVik.Connectivity.Core.Persistence.DbProvider;
using CalreVik.Connectivity.Core.Persistence.Models;
using CalreVik.Connectivity.Core.Persistence.Services;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LiteDB;

namespace CalreVik.Connectivity.Core.Persistence.Services
{
    public class ProcessingFollowupService : IProcessingFollowupService
    {
        private readonly ILiteDbProvider _liteDbProvider;

        public ProcessingFollowupService(ILiteDbProvider liteDbProvider)
        {
            _liteDbProvider = liteDbProvider;
        }

        public Guid InsertProcessingFollowup(ProcessingFollowup processingFollowup)
        {
            using var db = _liteDbProvider.GetContextInstance();

            var followupCollection = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");
            // Returns the id under which LiteDB stored the document, converted from its BsonValue
            // to a Guid.
            return followupCollection.Insert(processingFollowup).AsGuid;
        }

        public void UpdateProcessingFollowup(ProcessingFollowup processingFollowup)
        {
            using var db = _liteDbProvider.GetContextInstance();

            // An unknown id makes the whole update a no-op, with no exception.
            var processingFollowupToUpdate = GetProcessingFollowupById(processingFollowup.Id);
            if (processingFollowupToUpdate != null)
            {
                // Null fields in the argument keep the stored value. If a caller passes only
                // EndTime and ProcessingStatus 2, the stored StartTime, ResultFilePath and
                // UserLogin stay as they are, and ConnectivityName is never changed here.
                processingFollowupToUpdate.StartTime = processingFollowup.StartTime.HasValue ? processingFollowup.StartTime : processingFollowupToUpdate.StartTime;
                processingFollowupToUpdate.EndTime = processingFollowup.EndTime.HasValue ? processingFollowup.EndTime : processingFollowupToUpdate.EndTime;
                processingFollowupToUpdate.ProcessingStatus = processingFollowup.ProcessingStatus.HasValue ? processingFollowup.ProcessingStatus : processingFollowupToUpdate.ProcessingStatus;
                processingFollowupToUpdate.ResultFilePath = processingFollowup.ResultFilePath ?? processingFollowupToUpdate.ResultFilePath;
                processingFollowupToUpdate.UserLogin = processingFollowup.UserLogin ?? processingFollowupToUpdate.UserLogin;

                var followupCollection = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");
                // Writes the merged record back by its Id, replacing the stored document.
                followupCollection.Update(processingFollowupToUpdate);
            }
        }

        public ProcessingFollowup? GetProcessingFollowupById(Guid id)
        {
            using var db = _liteDbProvider.GetContextInstance();

            var followupCollection = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");
            return followupCollection.FindById(id);
        }

        public IEnumerable<ProcessingFollowup> FindProcessingFollowup(Expression<Func<ProcessingFollowup, bool>> predicate)
        {
            using var db = _liteDbProvider.GetContextInstance();
            var followupCollection = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");

            // ToList runs the query while the database is still open; a lazy result would be
            // enumerated only after the using declaration had disposed it.
            return followupCollection.Find(predicate).ToList();
        }

        public IEnumerable<ProcessingFollowup> GetAllProcessingFollowup()
        {
            using var db = _liteDbProvider.GetContextInstance();

            var followupCollection = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");
            // Materialised for the same reason as in FindProcessingFollowup, since the database
            // closes when the method returns.
            return followupCollection.FindAll().ToList();
        }

        public void DeleteProcessingFollowupById(Guid id)
        {
            using var db = _liteDbProvider.GetContextInstance();

            var followupCollection = db.GetCollection<ProcessingFollowup>("ProcessingFollowup");
            followupCollection.Delete(id);
        }
    }
}
