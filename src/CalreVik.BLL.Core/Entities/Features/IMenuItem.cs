/*
 * Menu entry that is both a parameter element and a link. It has a menu type, an optional parent
 * with read-only Parent and Level, child menus, required features, related metadata type menus and
 * a full hierarchy label.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Entities.Features
{
    public interface IMenuItem : IParameterElement, IMVCHyperlinkElement
    {
        long MenuTypeId { get; set; }

        long? ParentMenuId { get; set; }

        string PictureKey { get; set; }

        List<Menu> Children { get; set; }

        Menu Parent { get; }

        int? Level { get; }

        IEnumerable<ApplicationFeatureMenu> RequiredApplicationFeatures { get; }

        IEnumerable<MetadataTypeMenu> RelatedMetadataTypeIds { get; set; }

        string GetFullHierarchyLabel();
    }
}
