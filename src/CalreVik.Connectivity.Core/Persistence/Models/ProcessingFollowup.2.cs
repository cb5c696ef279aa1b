/*
 * One processing run record in the "ProcessingFollowup" collection; a nullable field left null in
 * an update keeps the stored value.
 */
using System;

namespace CalreVik.Connectivity.Core.Persistence.Models
{
    public class ProcessingFollowup
    {
        public Guid Id { get; set; }
        public string ConnectivityName { get; set; }
        public string ResultFilePath { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string UserLogin { get; set; }
        public int? ProcessingStatus { get; set; }

    }
}
