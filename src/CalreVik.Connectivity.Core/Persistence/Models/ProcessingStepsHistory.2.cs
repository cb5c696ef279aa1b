/*
 * One run's history document in "ProcessingStepsHistory". Its steps list is embedded in the
 * document and rewritten as a whole on each step change.
 */
using System;
using CalreVik.Connectivity.Common.Enums;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Core.Persistence.Models
{
    public class ProcessingStepsHistory
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public ConnectivityTypeEnum ConnectivityType { get; set; }
        public bool ByJavaProxy { get; set; }
        public List<ProcessingStep> ProcessingSteps { get; set; } = new List<ProcessingStep>();
    }
}
