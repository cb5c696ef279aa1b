/*
 * Contract shared by cartography elements: identity and descriptive text, a read-only type name, a
 * flag that protects metadata from deletion, attached messages, and a text summary built on
 * request.
 */
using System.Collections.Generic;
using CalreVik.Connectivity.Models.Cartography.Result;

namespace CalreVik.Connectivity.Models.Cartography.Elements
{
    public interface ICartographyElement
    {
        #region Properties

        string? Name { get; set; }
        string? Description { get; set; }
        string? Uid { get; set; }
        string? TypeName { get; }
        bool UndeletableMetaDataAndAssociation { get; set; }

        string? InternalIdentifiant { get; set; }

        MessageElements? MessageElements { get; set; }

        #endregion

        IEnumerable<string?> BuildTextSummary();
    }
}
