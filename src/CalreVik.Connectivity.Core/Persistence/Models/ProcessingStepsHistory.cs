/*
 * Document in the ProcessingStepsHistory collection that embeds its steps as a list, so each step
 * upsert rewrites the whole document. Id is the LiteDB document id.
 */
using System;
using System.Collections.Generic;
using CalreVik.Connectivity.Common.Enums;

namespace CalreVik.Connectivity.Core.Persistence.Models
{
    public class ProcessingStepsHistory
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public ConnectivityTypeEnum ConnectivityType { get; set; }
        public List<ProcessingStep> ProcessingSteps { get; set; } = new ();
        public bool ByJavaProxy { get; set; }
    }
}
