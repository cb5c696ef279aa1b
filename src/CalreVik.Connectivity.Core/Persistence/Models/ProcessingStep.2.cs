/*
 * One timed step in a steps history, keyed by Id; EndExecution stays null until its measurer is
 * disposed.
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
