using CalreVik.BLL.Core.Entities.Associations;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Associations
{
    /// <summary>
    /// Provides the logic to compute an elements's signature. This element is used as a monolithic string to identifies the state of an association instance.
    /// </summary>
    public interface IElementsSignatureComputationService
    {
        /// <summary>
        /// Computes and returns a list's element signature.
        /// </summary>
        string GetElementsSignature(List<AssociationInstanceElement> associationElements);
    }
}
