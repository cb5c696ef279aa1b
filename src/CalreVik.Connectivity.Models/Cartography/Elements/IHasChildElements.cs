/*
 * Implemented by elements that can list the elements nested under them.
 */
using System.Collections.Generic;

namespace CalreVik.Connectivity.Models.Cartography.Elements;

public interface IHasChildElements
{
    #region Methods

    List<ICartographyElement?> GetChildElements();

    #endregion
}
