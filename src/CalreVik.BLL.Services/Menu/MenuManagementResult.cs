/*
 * Pairs a menu item with the enum outcome of a menu management operation.
 */
using CalreVik.BLL.Core.Entities.Features;

namespace CalreVik.BLL.Services.Menu;

public class MenuManagementResult
{
    public IMenuItem Menu { get; set; }

    public MenuManagementResultEnum Result { get; set; }
}
