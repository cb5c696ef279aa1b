/*
 * Seeds menu types and menus. GetOrCreateMenuType finds a type by internal name and saves a new
 * one when none exists. GetOrCreateMenu defaults the type to "MainNavigation", creating that type
 * if needed. It then looks for a menu by name, parent and type and either saves a new one or, for
 * an existing one, rewrites only the display order and picture key when either differs.
 * GetChildrenMenuIds projects the ids of a parent's direct children.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared;

public class MenuSeedingOperations : IMenuSeedingOperations
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IMenuTypesRecordRepository _menuTypesRecordRepository;
    private readonly IMenusRecordRepository _menusRecordRepository;

    public MenuSeedingOperations(
        IMenuTypesRecordRepository menuTypesRecordRepository,
        IMenusRecordRepository menusRecordRepository
    )
    {
        _menuTypesRecordRepository = menuTypesRecordRepository;
        _menusRecordRepository = menusRecordRepository;
    }
    
    public MenuTypesRecord GetOrCreateMenuType(string name)
    {
        var toReturn = GetMenuType(name);

        if (toReturn == null)
        {
            toReturn = new MenuTypesRecord();
            
            toReturn.InternalName = name;
            
            _menuTypesRecordRepository.Save(toReturn);
            
            Logger.Info("Created MenuTypesRecord with id " + toReturn.EntityId);
        }

        return toReturn;
    }
    
    public MenuTypesRecord? GetMenuType(string name)
    {
        return _menuTypesRecordRepository.GetByInternalName(name);
    }

    /// <summary>
    /// On a rerun, an existing menu keeps its description, routing fields and clickable flag; only
    /// DisplayOrder and PictureKey follow the arguments.
    /// </summary>
    public MenusRecord GetOrCreateMenu(string name, string description, long? parentMenu, string pictureKey, int? displayOrder = null,
        string? area = null, string? controller = null, string? action = null, string? parameters = null, bool? clickable = null,
        long? menuTypeId = null)
    {
        if (menuTypeId == null)
        {
            // A null menuTypeId means main navigation; that type is created on first use, so
            // callers need not seed it beforehand.
            menuTypeId = GetOrCreateMenuType("MainNavigation").MenuTypeId;
        }
        
        var toReturn = GetMenu(name, parentMenu, menuTypeId.Value);

        if (toReturn == null)
        {
            toReturn = new MenusRecord();
            
            toReturn.InternalName = name;
            toReturn.InternalDescription = description;
            toReturn.ParentMenuId = parentMenu;
            toReturn.MenuTypeId = menuTypeId.Value;
            toReturn.Area = area;
            toReturn.Controller = controller;
            toReturn.Action = action;
            toReturn.Parameters = parameters;
            // ?? binds looser than ||, so an explicit clickable wins, and otherwise any routing
            // value makes the menu clickable. Example: clickable null with controller "Home" gives
            // true, and clickable false with a controller gives false.
            toReturn.Clickable = clickable ?? area != null || controller != null || action != null;
            toReturn.PictureKey = pictureKey;
            toReturn.DisplayOrder = displayOrder;
            
            _menusRecordRepository.Save(toReturn);
            
            Logger.Info("Created MenusRecord with id " + toReturn.EntityId);
        }
        else if (toReturn.DisplayOrder != displayOrder || toReturn.PictureKey != pictureKey)
        {
            Logger.Info("Updated MenusRecord with id " + toReturn.EntityId);
            toReturn.DisplayOrder = displayOrder;
            toReturn.PictureKey = pictureKey;
            _menusRecordRepository.Save(toReturn);
        }

        return toReturn;
    }

    /// <summary>
    /// The first argument is matched as the internal name; GetOrCreateMenu passes the menu name
    /// here.
    /// </summary>
    public MenusRecord? GetMenu(string description, long? parentMenu, long menuTypeId)
    {
        return _menusRecordRepository.GetByInternalName(description, parentMenu, menuTypeId);
    }
    
    public IEnumerable<long> GetChildrenMenuIds(long parentId)
    {
        // Only direct children are returned, not deeper descendants.
        return _menusRecordRepository.GetByParent(parentId).Select(m => m.MenuId);
    }
}
