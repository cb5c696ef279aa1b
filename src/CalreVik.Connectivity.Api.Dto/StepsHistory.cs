/*
 * One step of a run: its number, its label, and nullable begin and end times.
 */
using System;

namespace CalreVik.Connectivity.Api.Dto
{
    public class StepsHistory
    {
        public int StepNumber { get; set; }
        public string? StepLabel { get; set; }
        public DateTime? BeginExecution { get; set; }
        public DateTime? EndExecution { get; set; }
    }
}
