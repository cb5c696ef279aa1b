/*
 * Stores run step histories in the LiteDB "ProcessingStepsHistory" collection, each history
 * document embedding its list of steps. StepsHistoryManager inserts the history once per run.
 * StepMeasurer then upserts each step twice, at its start and at its end, through
 * UpsertStepToHistory. Each method opens and disposes its own database.
 */
using System;
using CalreVik.Connectivity.Core.Persistence.DbProvider;
using CalreVik.Connectivity.Core.Persistence.Models;
using CalreVik.Connectivity.Core.Persistence.Services;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Core.Persistence.Services
{
    public class ProcessingStepHistoryService : IProcessingStepHistoryService
    {
        private readonly ILiteDbProvider _liteDbProvider;

        public ProcessingStepHistoryService(ILiteDbProvider liteDbProvider)
        {
            _liteDbProvider = liteDbProvider;
        }

        public Guid InsertProcessingStepsHistory(ProcessingStepsHistory traverseStepsHistory)
        {
            if (traverseStepsHistory == null) throw new ArgumentNullException(nameof(traverseStepsHistory));

            using var db = _liteDbProvider.GetContextInstance();
            var stepHistoryCollection =
                db.GetCollection<ProcessingStepsHistory>("ProcessingStepsHistory");

            // An existing history with this Id is kept unchanged and its Id returned. Passing a
            // known stepsHistoryId therefore continues that run's history instead of overwriting
            // its steps.
            if (stepHistoryCollection.Exists(c => c.Id == traverseStepsHistory.Id))
            {
                return traverseStepsHistory.Id;
            }

            // For a new history, the id comes back from the insert, converted from BsonValue to
            // Guid.
            return stepHistoryCollection.Insert(traverseStepsHistory);
        }

        public ProcessingStepsHistory? GetProcessingStepsHistoryById(Guid id)
        {
            using var db = _liteDbProvider.GetContextInstance();

            var stepHistoryCollection = db.GetCollection<ProcessingStepsHistory>("ProcessingStepsHistory");
            return stepHistoryCollection.FindById(id);
        }

        public Guid UpsertStepToHistory(Guid id, ProcessingStep stepHistory)
        {
            if (stepHistory == null) throw new ArgumentNullException(nameof(stepHistory));

            using var db = _liteDbProvider.GetContextInstance();

            var stepHistoryCollection =
                db.GetCollection<ProcessingStepsHistory>("ProcessingStepsHistory");

            var stepsHistory = stepHistoryCollection.FindById(id);
            // Steps can only be added to a history that was inserted first.
            if (stepsHistory == null) throw new KeyNotFoundException($"TraverseStepHistory {id} doesn't exists");
            // A step with an empty Id is new and gets a fresh Guid. Otherwise the old entry with
            // that Id is removed and the new version appended, so a step finished by StepMeasurer
            // moves to the end of the list.
            if (stepHistory.Id == default) stepHistory.Id = Guid.NewGuid();
            else stepsHistory.ProcessingSteps?.RemoveAll(s => s.Id == stepHistory.Id);

            // The whole history document is rewritten on every step change. If its list is null
            // the step is not stored, yet its Id is still returned.
            stepsHistory.ProcessingSteps?.Add(stepHistory);
            stepHistoryCollection.Update(stepsHistory);
            return stepHistory.Id;
        }

        public void DeleteProcessingStepsHistoryById(Guid id)
        {
            using var db = _liteDbProvider.GetContextInstance();

            var stepHistoryCollection = db.GetCollection<ProcessingStepsHistory>("ProcessingStepsHistory");
            stepHistoryCollection.Delete(id);
        }
    }
}
