/*
 * One timed step inside a ProcessingStepsHistory. Step holds the caller's step enum as an int, and
 * Id lets UpsertStepToHistory replace the step.
 */
using System;

namespace CalreVik.Connectivity.Core.Persistence.Models
{
    public class ProcessingStep
    {
        public Guid Id { get; set; }
        public int Step { get; set; }
        public string Details { get; set; }
        public DateTime? BeginExecution { get; set; }
        public DateTime? EndExecution { get; set; }
    }
}
