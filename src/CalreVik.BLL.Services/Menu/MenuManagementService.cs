/*
 * Keeps main-navigation menu entries in step with metadata types. UpdateMenuForMetadataType
 * removes a hidden type's entry through DeleteMenu. For a visible type it finds the entry through
 * the MetadataTypeMenu link or through an internal name built from category and type, and moves it
 * when the category changed. If there is no entry, it creates the menu, its MetadataTypeMenu link
 * and an advanced-module feature link; every visible path then refreshes translations and clears
 * the menu cache. DeleteMenu removes a menu's links and translations before the menu itself, and
 * UpdateOrderForMenuObject saves a new display order.
 */
using System;
using System.Linq;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Contracts.Constants;
using CalreVik.Contracts.Constants.ApplicationFeatures;
using CalreVik.Framework.Logging;
using NLog;
using ArgumentException = System.ArgumentException;

namespace CalreVik.BLL.Services.Menu
{
    /// <summary>
    ///     This service is designed to create menu entries corresponding to a metadata type. It is needed to create a whole
    ///     consistent list of items when the user wants to add a metadata type
    /// </summary>
    internal class MenuManagementService : IMenuManagementService
    {
        #region Properties

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IMenuTypeService _menuTypeService;
        private readonly IMenuService _menuService;
        private readonly IMetadataTypeMenuService _metadataTypeMenuService;
        private readonly IApplicationFeatureMenuService _applicationFeatureMenuService;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IApplicationFeatureService _applicationFeatureService;

        #endregion

        #region Constructor

        public MenuManagementService(IMenuTypeService menuTypeService,
            IMenuService menuService, IMetadataTypeMenuService metadataTypeMenuService,
            IApplicationFeatureMenuService applicationFeatureMenuService, ITranslationUpdateService translationUpdateService,
            IEntityTranslationProvider entityTranslationProvider, IApplicationFeatureService applicationFeatureService)
        {
            _menuTypeService = menuTypeService;
            _menuService = menuService;
            _metadataTypeMenuService = metadataTypeMenuService;
            _applicationFeatureMenuService = applicationFeatureMenuService;
            _translationUpdateService = translationUpdateService;
            _entityTranslationProvider = entityTranslationProvider;
            _applicationFeatureService = applicationFeatureService;

        }

        #endregion

        #region Menu saving

        /// <summary>
        ///     Create a MetadataTypeMenu between this element and the variables, and create a Menu entry corresponding to this
        ///     metadata type, with url to have a server side grid.
        /// </summary>
        /// <param name="metadataType">MetadataType to process</param>
        /// <returns></returns>
        public MenuManagementResult UpdateMenuForMetadataType(MetadataType metadataType)
        {
            // The result is created before validation, and its Result keeps its initial value on
            // any path that never sets it.
            var menuManagementResult = new MenuManagementResult();

            if (metadataType == null)
            {
                throw new ArgumentNullException("metadataType");
            }

            // A saved type is required because its Id.Value is read below for links and menu
            // parameters.
            if (metadataType.IsNew)
            {
                throw new InvalidOperationException($"Unable to generate menu entries for a non existing metadata type");
            }

            IMenuItem newCreatedMenu;

            var parentMetadataCategoryId = metadataType.MetadataCategoryId;
            // Only the category id is checked here; the category object itself is read later from
            // metadataType.MetadataCategory.
            if (parentMetadataCategoryId == null)
            {
                throw new InvalidOperationException("Unknown metadata category for " + metadataType.PrintableIdentifier);
            }

            // Only an explicit false takes the hiding branch. A hidden type with a link has its
            // menu removed and gets DeleteMenu's DeleteSuccess result; without a link nothing
            // changes and the result is NoAction.
            if (metadataType.IsVisible == false)
            {
                var metadataTypeMenu = _metadataTypeMenuService.GetByMetadataTypeId(metadataType.Id.Value);
                if (metadataTypeMenu != null)
                {
                    var menu = _menuService.GetById(metadataTypeMenu.MenuId);
                    return DeleteMenu(menu);
                }

                menuManagementResult.Result = MenuManagementResultEnum.NoAction;
                return menuManagementResult;
            }

            var parentCategory = metadataType.MetadataCategory;

            // The internal name contains both the category and the type internal names, so moving
            // a type to another category changes the expected name; the branch below relies on
            // this to detect a category change.
            var menuInternalName = string.Format(MenuEntriesTemplates.MetadataTypeMenu,
                parentCategory.InternalName,
                metadataType.InternalName);
            
            MetadataTypeMenu metadataTypeMenuLink = _metadataTypeMenuService.GetByMetadataTypeId(metadataType.Id.Value);

            if (metadataTypeMenuLink != null)
            {
                Logger.Info("MetadataTypeMenu item with id " + metadataTypeMenuLink.PrintableIdentifier +
                            " already exists for " + metadataType.PrintableIdentifier);

                // A link exists, so the menu is looked up by the name for the current category; a
                // miss is treated as a category change.
                newCreatedMenu = _menuService.GetByInternalName(menuInternalName);

                // if the item does not exist, maybe the category changed
                if (newCreatedMenu == null)
                {
                    Logger.Info($"The menu item with the internal name {menuInternalName} was not found," +
                                $" category has changed for metadata type {metadataType.PrintableIdentifier}");
                    // The new category's menu becomes the parent; when that category menu is not
                    // found, the moved entry gets a null parent.
                    var currentCategoryMenu = _menuService.GetByInternalName(string.Format(MenuEntriesTemplates.MetadataCategoryMenu, parentCategory.InternalName));
                    var currentCategoryMenuId = currentCategoryMenu?.Id;

                    var previousMenu = _metadataTypeMenuService.GetByMetadataTypeId(metadataType.Id.Value);
                    if (previousMenu != null)
                    {
                        // The linked menu is reparented, given the new internal name through
                        // SetInternalFields and saved; this branch leaves the result's Result
                        // unset.
                        var existingMenu = _menuService.GetById(previousMenu.MenuId);
                        existingMenu.ParentMenuId = currentCategoryMenuId;
                        existingMenu.SetInternalFields(menuInternalName);
                        _menuService.Save(existingMenu);
                        newCreatedMenu = existingMenu;
                    }
                }
                else
                {
                    menuManagementResult.Result = MenuManagementResultEnum.AlreadyExists;
                }

                //  update picture key
                
                if (newCreatedMenu != null && newCreatedMenu.PictureKey != metadataType.PictureKey)
                {
                    newCreatedMenu.PictureKey = metadataType.PictureKey;
                    _menuService.Save(newCreatedMenu as Core.Entities.Features.Menu);
                }
                
            }
            else
            {
                var currentMetadataCategoryMenu =
                    _menuService.GetByInternalName(string.Format(MenuEntriesTemplates.MetadataCategoryMenu,
                        parentCategory.InternalName));
                // A new type entry is only placed under a top-level category menu (Level 1); a
                // missing or nested category menu throws.
                if (currentMetadataCategoryMenu == null || currentMetadataCategoryMenu.Level != 1)
                {
                    throw new InvalidOperationException("Unable to find metadata category menu for " + parentCategory.InternalName);
                }

                //  check if the linked menu already exited
                newCreatedMenu = _menuService.GetByInternalName(menuInternalName);
                // A menu with the expected name but no link is reused as is and reported
                // AlreadyExists; this branch creates no MetadataTypeMenu or feature link.
                if (newCreatedMenu != null)
                {
                    // MetadataTypeMenu item does not exist, but the menu exists though
                    Logger.Info("Menu entry for metadata type " + metadataType.PrintableIdentifier +
                                " seems to already exist : " + newCreatedMenu.PrintableIdentifier);
                    menuManagementResult.Result = MenuManagementResultEnum.AlreadyExists;
                }
                else
                {
                    // CreateMenuObject saves the menu first, so its Id.Value is available for the
                    // link built next.
                    newCreatedMenu = CreateMenuObject(metadataType, menuInternalName, currentMetadataCategoryMenu);
                    menuManagementResult.Result = MenuManagementResultEnum.AddSuccess;

                    //Creating the MetadataTypeMenu link
                    metadataTypeMenuLink = new MetadataTypeMenu();
                    metadataTypeMenuLink.MenuId = newCreatedMenu.Id.Value;
                    metadataTypeMenuLink.MetadataTypeId = metadataType.Id.Value;
                    _metadataTypeMenuService.Save(metadataTypeMenuLink);

                    // If the advanced-module feature is not found,
                    // CreateApplicationFeatureToMenuLink throws after the menu and its
                    // MetadataTypeMenu link are already saved.
                    var advancedModuleFeature = _applicationFeatureService.GetByInternalName(ApplicationFeaturesKeys.FunctionalityAccess_AdvancedModule);
                    CreateApplicationFeatureToMenuLink(newCreatedMenu, advancedModuleFeature);

                    Logger.Info("Created a new menu entry " + newCreatedMenu.PrintableIdentifier + " for metadata type " +
                                metadataType.PrintableIdentifier + " with related MetadataTypeMenu " + metadataTypeMenuLink.PrintableIdentifier);
                }
            }

            // Label: updating translation of the menu
            var translations = new TranslationLabelValueHolder
            {
                Description = metadataType.GetDescription(),
                MainLabel = metadataType.GetLabel(),
            };
            // Translations are rewritten from the type's label and description on every path that
            // reaches here, including AlreadyExists.
            _translationUpdateService.UpdateEntityTranslation(newCreatedMenu, translations);

            // Done, returning result
            menuManagementResult.Menu = newCreatedMenu;
            // The cache is cleared at the end of every visible-type path, after all saves for this
            // call.
            _menuService.ClearCache();
            return menuManagementResult;
        }

        #endregion

        #region Low level function to manage object creation and link

        private Core.Entities.Features.Menu CreateMenuObject(MetadataType metadataType, string menuInternalName,
            IMenuItem metadataParentMenu)
        {
            Core.Entities.Features.Menu newCreatedMenu = new Core.Entities.Features.Menu(_entityTranslationProvider);
            // The entry hangs under the category menu and belongs to the main navigation menu
            // type.
            newCreatedMenu.ParentMenuId = metadataParentMenu.Id;
            newCreatedMenu.MenuTypeId = _menuTypeService.GetByName(MenuTypeKeys.MainNavigation).Id.Value;
            newCreatedMenu.SetInternalFields(menuInternalName, "Menu for metadata type " + metadataType.InternalName +
                                                               " in category " + metadataParentMenu.InternalName);
            // The route targets the ShowTypeServer action of the MetadataGrid controller in the
            // AdvancedModule area, with the type id as the path parameter: type id 42 gives
            // Parameters "/42".
            newCreatedMenu.Area = "AdvancedModule";
            newCreatedMenu.Controller = "MetadataGrid";
            newCreatedMenu.Action = "ShowTypeServer";
            newCreatedMenu.Parameters = "/" + metadataType.Id.Value;
            // Display order and picture key are copied from the type at creation; only the picture
            // key is synced again on later updates.
            newCreatedMenu.DisplayOrder = metadataType.DisplayOrder;
            newCreatedMenu.Clickable = true;
            newCreatedMenu.PictureKey = metadataType.PictureKey;
            _menuService.Save(newCreatedMenu);
            return newCreatedMenu;
        }

        /// <summary>
        ///     Add a link between a application feature and a menu item
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="applicationFeature"></param>
        private void CreateApplicationFeatureToMenuLink(IMenuItem menu, ApplicationFeature applicationFeature)
        {
            if (applicationFeature == null)
            {
                throw new ArgumentNullException(nameof(applicationFeature));
            }
            if (menu == null)
            {
                throw new ArgumentNullException(nameof(menu));
            }

            // The link is saved only when none exists for this menu and feature pair, so repeated
            // calls add no duplicates.
            if (!_applicationFeatureMenuService.GetByMenuIdAndApplicationFeatureId(menu.Id.Value, applicationFeature.Id.Value).Any())
            {
                var rightsLink = new ApplicationFeatureMenu();
                rightsLink.ApplicationFeatureId = applicationFeature.Id.Value;
                rightsLink.MenuId = menu.Id.Value;
                _applicationFeatureMenuService.Save(rightsLink);
            }
        }

        /// <summary>
        ///     Delete physically a menu item, its application feature links, its translations and its metadata type link (if not null)
        /// </summary>
        /// <param name="menuItem"></param>
        public MenuManagementResult DeleteMenu(IMenuItem menuItem)
        {
            if (menuItem == null)
            {
                throw new ArgumentNullException("menuItem");
            }

            if (menuItem.IsNew)
            {
                throw new InvalidOperationException("Unable to delete a non saved Menu object");
            }

            // Deletion works on a menu reloaded by id rather than on the passed object, and the
            // reloaded object is what the result returns.
            var menu = _menuService.GetById(menuItem.Id.Value, false, true);

            // MetadataTypeMenu (1-1 with metadata type)
            //-----------------------------------------------
            var metadataTypeMenuList = _metadataTypeMenuService.GetByMenuId(menu.Id.Value)
                .ToList();

            // Records that point at the menu go first (type links, then feature links, then
            // translations) and the menu goes last; an empty list skips its delete call.
            if (metadataTypeMenuList.Any())
            {
                Logger.Debug("Deleting " + metadataTypeMenuList.Count + " MetadataTypeMenu related to " + menu.PrintableIdentifier);
                
                _metadataTypeMenuService.DeleteListPhysical(metadataTypeMenuList);
            }

            // ApplicationFeatureMenu links
            //--------------------------------------------------------------
            var applicationFeatureMenus = _applicationFeatureMenuService.GetByMenuId(menu.Id.Value)
                .ToList();

            if (applicationFeatureMenus.Any())
            {
                Logger.Debug("Deleting " + applicationFeatureMenus.Count + " ApplicationFeatureMenu related to " + menu.PrintableIdentifier);
                _applicationFeatureMenuService.DeleteListPhysical(applicationFeatureMenus);
            }

            // then we delete the menu object itself
            _translationUpdateService.DeleteEntityTranslation(menu);
            _menuService.DeletePhysical(menu);

            return new MenuManagementResult
            {
                Menu = menu,
                Result = MenuManagementResultEnum.DeleteSuccess
            };
        }

        #endregion

        #region Menu ordering

        /// <summary>
        ///     Update the display order of a menu item
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public MenuManagementResult UpdateOrderForMenuObject(Core.Entities.Features.Menu menu, int order)
        {
            var result = new MenuManagementResult();
            // A null menu returns a result with no Menu and the initial Result value.
            if (menu != null)
            {
                result.Menu = menu;
                try
                {
                    // DisplayOrder is changed on the object before saving, so after a failed save
                    // the in-memory menu still holds the new order while the result says
                    // UpdateOrderError.
                    menu.DisplayOrder = order;
                    _menuService.Save(menu);
                    result.Result = MenuManagementResultEnum.UpdateOrderSuccess;
                }
                catch (Exception e)
                {
                    // Save errors are logged and reported through the result, never rethrown.
                    Logger.Error(e, $"error updating display order for Menu item with id {menu.Id}");
                    result.Result = MenuManagementResultEnum.UpdateOrderError;
                }
            }

            return result;
        }

        #endregion
    }
}
