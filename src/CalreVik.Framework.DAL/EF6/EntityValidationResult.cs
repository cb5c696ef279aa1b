/*
 * Pairs a tracked entry with the data-annotation failures found for it; ValidateEntries creates
 * one per invalid entity, and the formatted validation exception reads both when building its
 * message.
 */
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Framework.DAL.EF6
{
    public class EntityValidationResult
    {
        public EntityEntry EntityEntry { get; set; }
        public IEnumerable<ValidationResult> ValidationResults { get; set; }

        public EntityValidationResult(EntityEntry entityEntry, IEnumerable<ValidationResult> validationResults)
        {
            EntityEntry = entityEntry;
            ValidationResults = validationResults;
        }
    }
}
