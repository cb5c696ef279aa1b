/*
 * Computes composite keys from a FieldValueCollection and association instance elements, or across
 * a list of AssociationInstance objects.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Meta.CompositeKey
{
    public interface ICompositeKeyComputationService
    {
        /// <summary>
        /// Besides the returned raw string, it reports an error list and the counts of field values
        /// and association elements found, all through out parameters.
        /// </summary>
        string ComputeRawString(FieldValueCollection fieldValueCollection, IEnumerable<AssociationInstanceElement> associationElements, out List<string> errors, out int foundFieldValues, out int foundAssociationElements);
        /// <summary>
        /// associationElements defaults to null and logComputationErrors to true.
        /// </summary>
        CompositeKeyResult ComputeKey(FieldValueCollection fieldValueCollection, IEnumerable<AssociationInstanceElement> associationElements = null, bool logComputationErrors = true);
        bool ComputeCompositeKeys(List<AssociationInstance> associations);
    }
}
