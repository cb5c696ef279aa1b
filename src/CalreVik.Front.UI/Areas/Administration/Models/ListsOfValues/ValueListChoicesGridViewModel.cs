/*
 * Holds one value list choice row for a grid: its internal name, label, description, default flag
 * and optional display order, all copied by Load.
 */
using CalreVik.BLL.Core.Entities.ValueLists;
using System;

namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues
{
    public class ValueListChoicesGridViewModel
    {
        public ValueListChoicesGridViewModel()
        { }

        public long Id { get; set; }
        public string InternalName { get; set; }

        public string LabelName { get; set; }

        public string LabelDescription { get; set; }

        public bool IsDefault { get; set; }

        public Int32? DisplayOrder { get; set; }

        public void Load(ValueListChoice valueListChoice)
        {
            // Throws InvalidOperationException when the choice has no Id. DisplayOrder stays null
            // when the choice has none.
            Id = valueListChoice.Id!.Value;
            InternalName = valueListChoice.InternalName;
            LabelName = valueListChoice.GetLabel();
            LabelDescription = valueListChoice.GetDescription();
            IsDefault = valueListChoice.IsDefault;
            DisplayOrder = valueListChoice.DisplayOrder;
        }
    }
}
