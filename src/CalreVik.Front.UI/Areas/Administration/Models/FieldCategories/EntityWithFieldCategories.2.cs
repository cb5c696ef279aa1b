/*
 * Describes one metadata type or association definition that uses field categories. Each `Load`
 * overload fills the label, the id, a kind tag in `Type`, and a link to the entity's detail page
 * built through `IUrlHelper`. `IsLoaded` reports whether either overload has run.
 */
using RouteKeys = CalreVik.Contracts.Constants.RouteKeys;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Contracts.Constants;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Administration.Models.FieldCategories
{
	public class EntityWithFieldCategories
	{
		public EntityWithFieldCategories()
		{
			Fields = new List<FieldSimpleViewModel>();
		}
        
		public string    Label { get; set; }
		public long      Id  { get; set; }
		public string    Type  { get; set; }
		public string    Link               { get; set; }
		public List<FieldSimpleViewModel> Fields { get; set; }

		/// <summary>
		/// True once either `Load` overload has set `Type`; a fresh instance has a null `Type` and
		/// so reports false.
		/// </summary>
		public bool IsLoaded
		{
			get
			{
				var _ = Id;
				return !string.IsNullOrEmpty(Type);
			}
		}

		public void Load(MetadataType metadataType, IUrlHelper urlHelper)
		{
			// This tag lets the view tell which of the two kinds the row holds.
			Type                = "MetadataType";
			Id                  = metadataType.Id.Value;
			Label               = metadataType.GetLabel();
			// `IUrlHelper.Action` returns null when no route matches this action key, controller
			// and area, leaving `Link` null.
			Link                = urlHelper.Action(RouteKeys.ActionKeys.MetadataDetails, "MetadataStructure", new { area = "Administration", id = metadataType.Id });
		}
		
		public void Load(AssociationDefinition associationDefinition, IUrlHelper  urlHelper)
		{
			Type              = "AssociationDefinition";
			Id                = associationDefinition.Id.Value;
			Label             = associationDefinition.GetLabel();
			Link              = urlHelper.Action(RouteKeys.ActionKeys.MetadataAssociationDetails, "AssociationDefinitions", new { area = "Administration",  id = associationDefinition.Id });
		}
	}
}
