/*
 * Times one processing step inside a using block. The constructor saves the step with its start
 * time at once, so a running step is already stored. Dispose saves it again with the end time.
 * Both saves go through UpsertStepToHistory, and the id from the first save makes the second
 * replace that step rather than add another.
 */
using CalreVik.Connectivity.Core.Persistence.Models;
using CalreVik.Connectivity.Core.Persistence.Services;
using CalreVik.Framework.DependencyInjection;
using System;

namespace CalreVik.Connectivity.Core.Service
{
    public class StepMeasurer : IDisposable
    {
        private readonly IProcessingStepHistoryService _traverseStepHistoryService;
        private readonly Guid _stepsHistoryId;
        private readonly ProcessingStep _stepHistory;

        public StepMeasurer(Guid stepsHistoryId, int etlStepsEnum, string details)
        {
            _stepsHistoryId = stepsHistoryId;
            _traverseStepHistoryService = DependencyLocator.Container.Resolve<IProcessingStepHistoryService>();
            _stepHistory = new ProcessingStep
            {
                BeginExecution = DateTime.Now,
                Step = etlStepsEnum,
                Details = details,
            };
            _stepHistory.Id = _traverseStepHistoryService.UpsertStepToHistory(_stepsHistoryId, _stepHistory);
        }

        public void Dispose()
        {
            _stepHistory.EndExecution = DateTime.Now;
            _traverseStepHistoryService.UpsertStepToHistory(_stepsHistoryId, _stepHistory);
        }
    }
}
