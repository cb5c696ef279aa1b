/*
 * Creates the steps history record for one traversal and hands out StepMeasurers that time its
 * steps. NewStepsHistoryManager returns null when no IProcessingStepHistoryService is registered,
 * which makes step history optional, so callers must handle a null manager. The cancellation token
 * is checked when the manager is built and at every StartStep, so a cancelled run stops before its
 * next step begins.
 */
using System;
using Autofac;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Core.Persistence.Models;
using CalreVik.Connectivity.Core.Persistence.Services;
using CalreVik.Framework.DependencyInjection;
using System.Collections.Generic;
using System.Threading;

namespace CalreVik.Connectivity.Core.Service
{
    public class StepsHistoryManager
    {
        private readonly Guid _stepHistoryId;
        private readonly CancellationToken? _cancellationToken;

        public static StepsHistoryManager NewStepsHistoryManager(
            string targetName, 
            ConnectivityTypeEnum connectivityTypeEnum, 
            Guid? stepHistoryId = default,
            CancellationToken? cancellationToken = default,
            bool byJavaProxy = false)
        {
            if (DependencyLocator.Container.TryResolve<IProcessingStepHistoryService>(out _))
            {
                return new StepsHistoryManager(targetName, connectivityTypeEnum, byJavaProxy, stepHistoryId, cancellationToken);
            }

            return null;
        }

        private StepsHistoryManager() { }
        private StepsHistoryManager(string targetName, ConnectivityTypeEnum connectivityTypeEnum, bool byJavaProxy, Guid? stepHistoryId = default, CancellationToken? cancellationToken = default)
        {
            _cancellationToken = cancellationToken;
            // Throws OperationCanceledException before any record is written if the run is already
            // cancelled.
            _cancellationToken?.ThrowIfCancellationRequested();

            var stepsHistoryService = DependencyLocator.Container.Resolve<IProcessingStepHistoryService>();
            var stepsHistory = new ProcessingStepsHistory
            {
                Name = targetName,
                ConnectivityType = connectivityTypeEnum,
                ProcessingSteps = new List<ProcessingStep>(),
                ByJavaProxy = byJavaProxy
            };

            // Without an id, Id stays Guid.Empty and the stored id is taken from the insert
            // result. With an id, an existing history with that id is reused rather than replaced.
            if (stepHistoryId.HasValue)
            {
                stepsHistory.Id = stepHistoryId.Value;
            }

            _stepHistoryId = stepsHistoryService.InsertProcessingStepsHistory(stepsHistory);
        }

        public StepMeasurer StartStep(int stepsEnum, string details = null)
        {
            _cancellationToken?.ThrowIfCancellationRequested();
            // The caller owns the returned measurer and must dispose it to record the step's end
            // time.
            return new StepMeasurer(_stepHistoryId, stepsEnum, details);
        }
    }
}
