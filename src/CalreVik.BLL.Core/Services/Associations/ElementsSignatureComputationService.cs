/*
 * Builds an order-independent text signature for a list of association elements, so equal sets of
 * termination and metadata ids give equal strings.
 */
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.BLL.Core.Services.Associations;

public class ElementsSignatureComputationService : IElementsSignatureComputationService
{
    public string GetElementsSignature(List<AssociationInstanceElement> associationElements)
    {
        // Sorting first makes input order irrelevant: elements (2,5) and (1,7) yield
        // "[1,7];[2,5]".
        var elementsSignature =
            associationElements.OrderBy(e => e.ElementDefinition.AssociationLinkTerminationId).ThenBy(e => e.MetadataId)
                .Select(e => $"[{e.ElementDefinition.AssociationLinkTerminationId},{e.MetadataId}]");

        // An empty list yields an empty string.
        return string.Join(";", elementsSignature);
    }
}
