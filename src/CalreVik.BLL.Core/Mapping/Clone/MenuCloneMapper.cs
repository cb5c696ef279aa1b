/*
 * Deep-copies a Menu tree by building each clone with the translation provider and setting its
 * internal name and description through SetInternalFields. ValueInjecter then copies the remaining
 * properties. Children are cloned recursively, and a null Children list stays null.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Omu.ValueInjecter;
using Omu.ValueInjecter.Injections;

namespace CalreVik.BLL.Core.Mapping.Clone;

public class MenuCloneMapper : IDeepClone<Menu>
{
    private readonly IEntityTranslationProvider _entityTranslationProvider;

    public MenuCloneMapper(IEntityTranslationProvider entityTranslationProvider)
    {
        _entityTranslationProvider = entityTranslationProvider;
    }

    public Menu DeepClone(Menu menu)
    {
        var clone = new Menu(_entityTranslationProvider);
        clone.SetInternalFields(menu.InternalName, menu.InternalDescription);

        // The listed property names are excluded from the reflection copy. The properties handled
        // separately around this call are therefore not overwritten with shallow copies.
        clone.InjectFrom(
            new LoopInjection(new[] { "Children", "RequiredApplicationFeatures", "InternalName", "InternalDescription" }),
            menu);
        // The feature list is assigned directly, not cloned, so the clone and the original share
        // it.
        clone.RequiredApplicationFeatures = menu.RequiredApplicationFeatures;
        clone.Children      = menu.Children?.Select(DeepClone).ToList();

        return clone;
    }
}
