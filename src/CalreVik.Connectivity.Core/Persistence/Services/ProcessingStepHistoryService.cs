/*
 * Stores ProcessingStepsHistory documents in LiteDB and edits their embedded step lists. A history
 * is inserted once; later inserts with the same Id leave it untouched. Steps are then added or
 * replaced one at a time by UpsertStepToHistory, which rewrites the whole document. Each method
 * opens and disposes its own database.
 */
using LiteDB;
using CalreVik.Connectivity.Core.Persistence.DbProvider;
using CalreVik.Connectivity.Core.Persistence.Models;
using System;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Core.Persistence.Services
{
    public class ProcessingStepHistoryService: IProcessingStepHistoryService
    {
        private readonly ILiteDbProvider _liteDbProvider;
        public ProcessingStepHistoryService(ILiteDbProvider liteDbProvider)
        {
            _liteDbProvider = liteDbProvider;
        }

        /// <summary>
        /// Insert a traverse Steps History into db
        /// </summary>
        /// <param name="traverseStepsHistory"></param>
        /// <returns>return the id of the newly inserted element if exists</returns>
        public Guid InsertProcessingStepsHistory(ProcessingStepsHistory traverseStepsHistory)
        {
            if (traverseStepsHistory == null) throw new ArgumentNullException(nameof(traverseStepsHistory));

            using var db = _liteDbProvider.GetContextInstance();
            var col = db.GetCollection<ProcessingStepsHistory>("ProcessingStepsHistory");
            // Insert is idempotent by Id. An existing document is kept as it is, even if Name or
            // the other fields differ, and its id is returned.
            if (col.Exists(c => c.Id == traverseStepsHistory.Id))
            {
                return traverseStepsHistory.Id;
            }

            return col.Insert(traverseStepsHistory);
        }

        /// <summary>
        /// Get a TraverseStepsHistory instance by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns>return a TraverseStepsHistory element</returns>
        public ProcessingStepsHistory GetProcessingStepsHistoryById(Guid id)
        {
            using var db = _liteDbProvider.GetContextInstance();
            var col = db.GetCollection<ProcessingStepsHistory>("ProcessingStepsHistory");

            return col.FindById(id);
        }

        public Guid UpsertStepToHistory(Guid id, ProcessingStep stepHistory)
        {
            if (stepHistory == null) throw new ArgumentNullException(nameof(stepHistory));

            using var db = _liteDbProvider.GetContextInstance();
            var collection = db.GetCollection<ProcessingStepsHistory>("ProcessingStepsHistory");
            var traverseStepsHistory = collection.FindById(id);
            if (traverseStepsHistory == null)
            {
                throw new KeyNotFoundException($"TraverseStepHistory {id} doesn't exists");
            }
            // A step with an empty Id is new and gets a generated id written back into the
            // caller's object. A step that has an Id replaces its earlier copy and moves to the
            // end of the list: steps A, B with A upserted again become B, A.
            if (stepHistory.Id == default(Guid))
            {
                stepHistory.Id = Guid.NewGuid();
            }
            else
            {
                traverseStepsHistory.ProcessingSteps?.RemoveAll(s => s.Id == stepHistory.Id);
            }
            // If the stored list is null, the step is not saved, yet its id is still returned.
            traverseStepsHistory.ProcessingSteps?.Add(stepHistory);
            collection.Update(traverseStepsHistory);
            return stepHistory.Id;
        }
        
       
        /// <summary>
        /// Delete a traverse Steps History by Id
        /// </summary>
        /// <param name="id"></param>
        public void DeleteProcessingStepsHistoryById(Guid id)
        {
            using var db = _liteDbProvider.GetContextInstance();
            var col = db.GetCollection<ProcessingStepsHistory>("ProcessingStepsHistory");

            col.Delete(id);
        }        
    }
}
