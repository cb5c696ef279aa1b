/*
 * Stores processing step histories keyed by Guid: one is created and its id returned, steps are
 * added to it by that id, and it can be read or deleted.
 */
using CalreVik.Connectivity.Core.Persistence.Models;

namespace CalreVik.Connectivity.Core.Persistence.Services
{
    public interface IProcessingStepHistoryService
    {
        Guid InsertProcessingStepsHistory(ProcessingStepsHistory traverseStepsHistory);
        Guid UpsertStepToHistory(Guid id, ProcessingStep stepHistory);
        ProcessingStepsHistory GetProcessingStepsHistoryById(Guid id);
        void DeleteProcessingStepsHistoryById(Guid id);
    }
}
