/*
 * Creates or reuses a ProcessingStepsHistory for one target and hands out StepMeasurer instances
 * that record steps into it. Instances come only from NewStepsHistoryManager, which returns null
 * when no IProcessingStepHistoryService is registered, so callers must null-check. The optional
 * token is checked at construction and at each StartStep, and it throws OperationCanceledException
 * once cancelled.
 */
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Core.Persistence.Models;
using CalreVik.Connectivity.Core.Persistence.Services;
using CalreVik.Framework.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Threading;

namespace CalreVik.Connectivity.Core.Service
{
    public class StepsHistoryManager
    {
        private readonly Guid _stepHistoryId;
        private readonly CancellationToken? _cancellationToken; 

        public static StepsHistoryManager NewStepsHistoryManager(string targetName, ConnectivityTypeEnum connectivityTypeEnum, Guid? stepHistoryId = null, CancellationToken? cancellationToken = null, bool byJavaProxy = false)
        {
            if (DependencyLocator.Container.TryResolve<IProcessingStepHistoryService>(out _))
            {
                return new StepsHistoryManager(targetName, connectivityTypeEnum, byJavaProxy, stepHistoryId, cancellationToken);
            }

            return null;
        }

        private StepsHistoryManager()
        {
        }

        private StepsHistoryManager(string targetName, ConnectivityTypeEnum connectivityTypeEnum, bool byJavaProxy, Guid? stepHistoryId = null, CancellationToken? cancellationToken = null)
        {
            _cancellationToken = cancellationToken;
            // Cancellation is checked before anything is written, so a run cancelled at this point
            // leaves no history document.
            _cancellationToken?.ThrowIfCancellationRequested();
            
            var traverseStepHistoryService = DependencyLocator.Container.Resolve<IProcessingStepHistoryService>();
            
            var processingStepHistory = new ProcessingStepsHistory
            {
                Name = targetName,
                ConnectivityType = connectivityTypeEnum,
                ProcessingSteps = new List<ProcessingStep>(),
                ByJavaProxy = byJavaProxy,
            };
            // A supplied id lets a run continue an existing history. InsertProcessingStepsHistory
            // then returns that id and leaves the stored name and type unchanged.
            if (stepHistoryId != null)
            {
                processingStepHistory.Id = (Guid)stepHistoryId;
            }
            _stepHistoryId = traverseStepHistoryService.InsertProcessingStepsHistory(processingStepHistory);
        }

        public StepMeasurer StartStep(int stepsEnum, string details = null)
        {
            _cancellationToken?.ThrowIfCancellationRequested();
            return new StepMeasurer(_stepHistoryId, stepsEnum, details);
        }
    }
}
