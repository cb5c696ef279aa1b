/*
 * Copies menus to and from their DTO. This covers the parent link, menu type, display order, the
 * navigation target (area, controller, action and parameters) and the clickable flag. ReverseMap
 * builds the entity with the mapper's translation provider, then fills it through
 * ReverseMapToInstance.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Features;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Features;

public class MenuBLLToDTOMapper : BaseMapper<Menu, MenuDTO>
{
    /// <summary>
    /// Handed to every Menu that ReverseMap creates; Map does not use it.
    /// </summary>
    private readonly IEntityTranslationProvider _translationProvider;

    public MenuBLLToDTOMapper(IEntityTranslationProvider translationProvider)
    {
        _translationProvider = translationProvider;
    }

    #region Methods

    public override MenuDTO Map(Menu source)
    {
        MenuDTO lResult = new();

        this.MapToInstance(source, lResult);

        return lResult;
    }

    public override Menu ReverseMap(MenuDTO source)
    {
        Menu lMenu = new(_translationProvider);

        this.ReverseMapToInstance(source, lMenu);

        return lMenu;
    }

    public override void MapToInstance(Menu source, MenuDTO target)
    {
        target.Id = source.Id;
        target.MenuTypeId = source.MenuTypeId;
        // The parent is carried only as its id; parent and child menus are not mapped here.
        target.ParentMenuId = source.ParentMenuId;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
        target.Area = source.Area;
        target.Controller = source.Controller;
        target.Action = source.Action;
        // Parameters is copied as is, with no parsing in either direction.
        target.Parameters = source.Parameters;
        target.PictureKey = source.PictureKey;
        target.Clickable = source.Clickable;
    }

    public override void ReverseMapToInstance(MenuDTO source, Menu target)
    {
        target.Id = source.Id;
        target.MenuTypeId = source.MenuTypeId;
        target.ParentMenuId = source.ParentMenuId;
        // Name and description are applied together through SetInternalFields, not by direct
        // assignment.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
        target.Area = source.Area;
        target.Controller = source.Controller;
        target.Action = source.Action;
        target.Parameters = source.Parameters;
        target.PictureKey = source.PictureKey;
        target.Clickable = source.Clickable;
    }

    #endregion
}
