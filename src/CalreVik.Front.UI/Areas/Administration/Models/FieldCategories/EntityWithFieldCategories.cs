/*
 * Describes one entity that uses field categories, either a metadata type or an association
 * definition, together with its fields and a link to its administration details page. Each Load
 * overload fills Type, Id, Label and Link for its own kind of entity.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Contracts.Constants;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.FieldCategories
{
    public class EntityWithFieldCategories
    {
        public EntityWithFieldCategories()
        {
            Fields = new List<FieldSimpleViewModel>();
        }

        public string Label { get; set; }

        public long Id { get; set; }

        public string Type { get; set; }

        public string? Link { get; set; }

        public List<FieldSimpleViewModel> Fields { get; set; }

        /// <summary>
        /// Becomes true once either Load overload has run, since both set Type to a non-empty name.
        /// </summary>
        public bool IsLoaded => string.IsNullOrEmpty(Type) == false;

        public void Load(MetadataType metadataType, IUrlHelper urlHelper)
        {
            // nameof yields the constant "MetadataType"; the association overload stores
            // "AssociationDefinition" instead.
            Type = nameof(MetadataType);

            Id = metadataType.Id!.Value;

            Label = metadataType.GetLabel();
            // Url.Action returns null when no route matches, which is why Link is nullable. The
            // metadata route takes a metadataTypeId value, while the association route takes id.
            Link = urlHelper.Action(RouteKeys.ActionKeys.MetadataDetails, "MetadataStructure", new { area = "Administration", metadataTypeId = metadataType.Id });
        }

        public void Load(AssociationDefinition associationDefinition, IUrlHelper urlHelper)
        {
            Type = nameof(AssociationDefinition);

            Id = associationDefinition.Id!.Value;

            Label = associationDefinition.GetLabel();
            Link = urlHelper.Action(RouteKeys.ActionKeys.MetadataAssociationDetails, "AssociationDefinitions", new { area = "Administration", id = associationDefinition.Id });
        }
    }
}
