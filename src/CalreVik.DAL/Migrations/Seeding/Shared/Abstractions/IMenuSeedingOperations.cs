/*
 * Declares get-or-create and name lookups for menu types and menus, and listing of the child menu
 * ids under a parent.
 */
using CalreVik.DAL.Model;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions
{
    public interface IMenuSeedingOperations
    {
        MenuTypesRecord GetOrCreateMenuType(string name);

        MenusRecord GetOrCreateMenu(string name, string description, long? parentMenu, string pictureKey, int? displayOrder = null, string area = null, string controller = null, string action = null, string parameters = null, bool? clickable = null, long? menuTypeId = null);

        /// <summary>
        /// A lookup needs the name, a nullable parent and a menu type id, while creation leaves
        /// menuTypeId optional.
        /// </summary>
        MenusRecord GetMenu(string name, long? parentMenu, long menuTypeId);

        IEnumerable<long> GetChildrenMenuIds(long parentId);

        MenuTypesRecord GetMenuType(string name);
        
    }

}
