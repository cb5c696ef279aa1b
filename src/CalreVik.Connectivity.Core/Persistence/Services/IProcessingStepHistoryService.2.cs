/*
 * Stores the step histories of processing runs, keyed by Guid.
 */
using System;
using CalreVik.Connectivity.Core.Persistence.Models;

namespace CalreVik.Connectivity.Core.Persistence.Services
{
    public interface IProcessingStepHistoryService
    {
        Guid InsertProcessingStepsHistory(ProcessingStepsHistory traverseStepsHistory);
        /// <summary>
        /// Adds or replaces one step within the history identified by id, and returns a Guid.
        /// </summary>
        Guid UpsertStepToHistory(Guid id, ProcessingStep stepHistory);
        ProcessingStepsHistory GetProcessingStepsHistoryById(Guid id);
        void DeleteProcessingStepsHistoryById(Guid id);
    }
}
