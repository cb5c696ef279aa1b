/*
 * Groups the field category structures of one entity, which EntityId and EntityType identify.
 * FieldCategories starts as an empty list, not null.
 */
using System.Collections.Generic;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Models.Shared.Abstraction
{
	public class StructureWithFieldCategories: CalreVikViewModelBase
	{
		public StructureWithFieldCategories()
		{
			FieldCategories=new List<FieldCategoryStructureViewModel>(); 
		}
		public List<FieldCategoryStructureViewModel> FieldCategories { get; set; }
		public long EntityId { get; set; } 
		public string EntityType { get; set; }
	}
}
