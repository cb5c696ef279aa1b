/*
 * Grid row for a value list entry, holding its name, its description, and whether the user may
 * delete it.
 */
using System.Linq;
using CalreVik.BLL.Services.ValueLists;

namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues
{
	public class ListOfValuesGridViewModel
	{
		public ListOfValuesGridViewModel()
		{
			
		}

		public long Id { get; set; }

		public string LabelName { get; set; }

		public string LabelDescription { get; set; }

		public bool UserDeletable { get; set; }
		
		public void Load(ValueListsEntry valueListsEntry)
		{
			// An entry without an `Id` leaves the row's `Id` at 0.
			if (valueListsEntry.Id.HasValue)
				Id               = valueListsEntry.Id.Value;
			LabelName        = valueListsEntry.Name;
			LabelDescription = valueListsEntry.Description;
			// A null property collection leaves `UserDeletable` false. Only a non-null, empty
			// collection makes it true.
			if(valueListsEntry.ValueListProperties is not null && !valueListsEntry.ValueListProperties.Any())
			{
				UserDeletable = true;
			}
		}
	}
}
