/*
 * Recomputes composite keys in bulk for a FieldAssociableElement, a MetadataType or an
 * AssociationDefinition, with each call returning messages.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.Framework.ExecutionMessages;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Meta.CompositeKey
{
    public interface ICompositeKeyMassUpdateService
    {
        /// <summary>
        /// Only RecomputeAll takes a forceUpdate flag; the two type-specific methods have none.
        /// </summary>
        IEnumerable<IMessage> RecomputeAll(FieldAssociableElement fieldAssociableElement, bool forceUpdate);
        IEnumerable<IMessage> RecomputeCompositeKeyForMetadataType(MetadataType metadataType);
        IEnumerable<IMessage> RecomputeCompositeKeyForAssociationDefinition(AssociationDefinition associationDefinition);
    }
}
