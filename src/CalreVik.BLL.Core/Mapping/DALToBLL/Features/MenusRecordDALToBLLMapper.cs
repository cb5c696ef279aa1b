/*
 * Maps menu records to Menu business entities and back. Map builds each menu with the translation
 * provider and fills its routing, display and parent fields. It then uses two injected child
 * mappers to turn the record's feature and metadata type link collections into
 * RequiredApplicationFeatures and RelatedMetadataTypeIds. The reverse direction writes only the
 * menu's own columns. Those two collections are not copied back, so ReverseMap writes no links.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Features;

public class MenusRecordDALToBLLMapper : BaseMapper<MenusRecord, Menu>
{
    /// <summary>
    /// These child mappers are used through MapList to convert the link collections on each record.
    /// </summary>
    private readonly ApplicationFeatureMenusRecordDALToBLLMapper _applicationFeatureMenusMapper;
    private readonly MetadataTypeMenusRecordDALToBLLMapper _metadataTypeMenuMapper;
    private readonly IEntityTranslationProvider _entityTranslationProvider;
    public MenusRecordDALToBLLMapper(
        ApplicationFeatureMenusRecordDALToBLLMapper applicationFeatureMenusMapper,
        MetadataTypeMenusRecordDALToBLLMapper       metadataTypeMenuMapper,
        IEntityTranslationProvider                  entityTranslationProvider)
    {
        _applicationFeatureMenusMapper = applicationFeatureMenusMapper;
        _metadataTypeMenuMapper        = metadataTypeMenuMapper;
        _entityTranslationProvider     = entityTranslationProvider;
    }

    public override Menu Map(MenusRecord source)
    {
        var target = new Menu(_entityTranslationProvider);

        MapToInstance(source, target);

        return target;
    }

    public override MenusRecord ReverseMap(Menu source)
    {
        var target = new MenusRecord();

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(MenusRecord source, Menu target)
    {
        target.Id                      = source.MenuId;
        target.MenuTypeId              = source.MenuTypeId;
        // The parent is carried only as an id. The Children list is not filled here.
        target.ParentMenuId            = source.ParentMenuId;
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder            = source.DisplayOrder;
        target.Area                    = source.Area;
        target.Controller              = source.Controller;
        target.Action                  = source.Action;
        target.Parameters              = source.Parameters;
        target.PictureKey              = source.PictureKey;
        target.Clickable               = source.Clickable;
        // Both lists come from the record's link collections, so those collections must be
        // populated on the record for the lists to reflect the stored links.
        target.RequiredApplicationFeatures = _applicationFeatureMenusMapper.MapList(source.ApplicationFeatureMenus);
        target.RelatedMetadataTypeIds = _metadataTypeMenuMapper.MapList(source.MetadataTypeMenus);
    }

    public override void ReverseMapToInstance(Menu source, MenusRecord target)
    {
        // Id is written only when the menu has one, so a new record keeps its default key.
        if (source.Id.HasValue)
        {
            target.MenuId              = source.Id.Value;
        }
        target.MenuTypeId              = source.MenuTypeId;
        target.ParentMenuId            = source.ParentMenuId;
        target.InternalName            = source.InternalName;
        target.InternalDescription     = source.InternalDescription;
        target.DisplayOrder            = source.DisplayOrder;
        target.Area                    = source.Area;
        target.Controller              = source.Controller;
        target.Action                  = source.Action;
        target.Parameters              = source.Parameters;
        target.PictureKey              = source.PictureKey;
        target.Clickable               = source.Clickable;
    }
}
