/*
 * Implemented by elements that can list their source elements, whose entries may be null.
 */
using System.Collections.Generic;

namespace CalreVik.Connectivity.Models.Cartography.Elements;

public interface IHasSourceElements
{
    #region Methods

    List<ICartographyElement?> GetSourceElements();

    #endregion
}
