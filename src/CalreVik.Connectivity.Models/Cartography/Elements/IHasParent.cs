/*
 * Implemented by elements that can return their containing element, or null.
 */
namespace CalreVik.Connectivity.Models.Cartography.Elements;

public interface IHasParent
{
    #region Methods

    ICartographyElement? GetParent();

    #endregion
}
