/*
 * Times one step of a run. The constructor stores the step with its start time in the history, and
 * Dispose stores it again with its end time, so the step's work belongs inside a using block.
 */
using System;
using Autofac;
using CalreVik.Connectivity.Core.Persistence.Models;
using CalreVik.Connectivity.Core.Persistence.Services;
using CalreVik.Framework.DependencyInjection;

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
                Details = details
            };
            // The first upsert gives the step a new Guid. Keeping that Id lets Dispose replace
            // this same entry instead of adding a second one.
            _stepHistory.Id = _traverseStepHistoryService.UpsertStepToHistory(_stepsHistoryId, _stepHistory);
        }

        public void Dispose()
        {
            // Begin and end times both come from DateTime.Now, the local clock.
            _stepHistory.EndExecution = DateTime.Now;
            _traverseStepHistoryService.UpsertStepToHistory(_stepsHistoryId, _stepHistory);
        }
    }
}
