/*
 * Declares updating menus for a metadata type, deleting a menu and reordering, each returning a
 * MenuManagementResult.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Menu
{
    public interface IMenuManagementService
    {
        MenuManagementResult UpdateMenuForMetadataType(MetadataType metadataType);

        MenuManagementResult DeleteMenu(IMenuItem menu);

        /// <summary>
        /// Menu is written with its Core.Entities.Features qualifier because the enclosing
        /// namespace is also named Menu, and the bare name would resolve to that namespace.
        /// </summary>
        MenuManagementResult UpdateOrderForMenuObject(Core.Entities.Features.Menu menu, int order);
    }
}
