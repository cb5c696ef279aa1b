/*
 * Copies the link between an application feature and a menu to and from its DTO. Only the link's
 * id and the two referenced ids are carried. Map and ReverseMap create a fresh target before
 * delegating to the in-place methods.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.Contracts.DTO.Features;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Features;

public class ApplicationFeatureMenuBLLToDTOMapper : BaseMapper<ApplicationFeatureMenu, ApplicationFeatureMenuDTO>
{
    #region Methods

    public override ApplicationFeatureMenuDTO Map(ApplicationFeatureMenu source)
    {
        ApplicationFeatureMenuDTO lResult = new();

        this.MapToInstance(source, lResult);

        return lResult;
    }

    public override ApplicationFeatureMenu ReverseMap(ApplicationFeatureMenuDTO source)
    {
        ApplicationFeatureMenu lApplicationFeatureMenu = new();

        this.ReverseMapToInstance(source, lApplicationFeatureMenu);

        return lApplicationFeatureMenu;
    }

    public override void MapToInstance(ApplicationFeatureMenu source, ApplicationFeatureMenuDTO target)
    {
        target.Id = source.Id;
        // Only the foreign keys are copied; neither the feature nor the menu is mapped here.
        target.ApplicationFeatureId = source.ApplicationFeatureId;
        target.MenuId = source.MenuId;
    }

    public override void ReverseMapToInstance(ApplicationFeatureMenuDTO source, ApplicationFeatureMenu target)
    {
        // The reverse direction mirrors MapToInstance exactly, so a round trip keeps all three
        // values.
        target.Id = source.Id;
        target.ApplicationFeatureId = source.ApplicationFeatureId;
        target.MenuId = source.MenuId;
    }

    #endregion
}
