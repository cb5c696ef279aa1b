/*
 * Implemented by elements that return a list of neutral elements, whose entries may be null.
 */
using System.Collections.Generic;

namespace CalreVik.Connectivity.Models.Cartography.Elements;

public interface IHasNeutralElements
{
    #region Methods

    List<ICartographyElement?> GetNeutralElements();

    #endregion
}
