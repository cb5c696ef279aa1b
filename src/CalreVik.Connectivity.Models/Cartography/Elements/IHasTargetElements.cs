/*
 * Implemented by elements that can list their target elements, whose entries may be null.
 */
using System.Collections.Generic;

namespace CalreVik.Connectivity.Models.Cartography.Elements;

public interface IHasTargetElements
{
    #region Methods

    List<ICartographyElement?> GetTargetElements();

    #endregion
}
