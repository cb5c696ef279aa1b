/*
 * Builds one value list row for a grid from a value list entry, marking the row deletable only
 * when the entry has no properties.
 */
using CalreVik.BLL.Services.ValueLists;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues
{
    public class ListOfValuesGridViewModel
    {
        public ListOfValuesGridViewModel()
		{ }

        public long Id { get; set; }
        public string LabelName { get; set; }

        public string LabelDescription { get; set; }

        public bool UserDeletable { get; set; }

        public void Load(ValueListsEntry valueListsEntry)
        {
            // A null entry Id leaves Id at its default of 0.
            if(valueListsEntry.Id.HasValue)
            {
                Id = valueListsEntry.Id.Value;
            }

            LabelName = valueListsEntry.Name;
            LabelDescription = valueListsEntry.Description;

            //Si liste vide  (evite royaume des parenthéses obscures)
            if(valueListsEntry.ValueListProperties!=null && valueListsEntry.ValueListProperties.Any() == false)
            {
                UserDeletable = true;
            }
        }
    }
}
