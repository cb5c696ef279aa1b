/*
 * Fills a view model for one field category from a MetadataFieldCategoryStructure. The constructor
 * creates the child objects so that Load can fill them in place. Load copies the category, wraps
 * each field in a FieldActionViewModel that is given the navigation rights, and loads the rights,
 * skipping any part that is null in the source.
 */
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.Front.UI.Models.Shared.Metadata;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;
using CalreVik.BLL.Services.NavigationContext;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Shared.Abstraction
{
	public class FieldCategoryStructureViewModel : IFieldCategoryStructureViewModel
	{
		public FieldCategoryStructureViewModel()
		{
			Fields=new List<FieldActionViewModel>();
			Right=new MetadataRightViewModel();
			FieldCategory = new FieldCategoryInStructureViewModel();
		}

		public FieldCategoryInStructureViewModel FieldCategory { get; set; }
		public List<FieldActionViewModel> Fields { get; set; }
		/// <summary>
		/// Right has no setter, so it stays the instance created in the constructor, and Load fills
		/// that instance in place.
		/// </summary>
		public MetadataRightViewModel Right { get;}

		/// <summary>
		/// Load appends to Fields without clearing it, so a second call adds the fields again.
		/// </summary>
		public void Load(MetadataFieldCategoryStructure metadataCategoryStructure, INavigationRightsCache navigationRights)
		{
			if (metadataCategoryStructure.FieldCategory != null)
			{
				FieldCategory.Load(metadataCategoryStructure.FieldCategory);
			}
			if(metadataCategoryStructure.Fields!=null)
			{
				foreach(var field in metadataCategoryStructure.Fields)
				{
					var fieldViewModel=new FieldActionViewModel();
					fieldViewModel.Load(field, navigationRights);
					Fields.Add(fieldViewModel);
				}
			}

			if (metadataCategoryStructure.MetadataRights != null)
			{
				Right.Load(metadataCategoryStructure.MetadataRights);
			}
		}
	}
}
