/*
 * Reports a run's identifier, name, processing status, optional step history, and whether its
 * result file has been cleaned.
 */
using System;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Api.Dto
{
    public class ConnectivityStatusResponse
    {
        public Guid Id { get; set; }
        public string? Name { get; set; }
        public ProcessingStatus ProcessingStatus { get; set; }
        public List<StepsHistory>? StepsHistory { get; set; }
        public bool ResultFileCleaned { get; set; }
    }
}
