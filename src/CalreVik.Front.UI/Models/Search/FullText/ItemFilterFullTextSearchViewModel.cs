/*
 * One checkable entry in a full-text search filter list, holding an id, a label, an optional icon,
 * a checked state and an optional display order. It can be built empty, from an id and label with
 * an optional order, or from a ValueListChoice, which also supplies the icon from its picture
 * path.
 */
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Entities.Meta;
using System;

namespace CalreVik.Front.UI.Models.Search.FullText
{
    public class ItemFilterFullTextSearchViewModel
    {
        /// <summary>
        /// Value that represent the caption/label of the filter
        /// </summary>
        public String ItemLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Value that represent the Id value into the DB
        /// </summary>
        public long ItemId
        {
            get;
            set;
        }

        /// <summary>
        /// Icon of the item
        /// </summary>
        public string ItemIcon
        {
            get;
            set;
        }

        public bool Checked
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so an item may carry no order at all.
        /// </summary>
        public int? DisplayOrder
        {
            get;
            set;
        }

        public ItemFilterFullTextSearchViewModel()
        {

        }

        /// <summary>
        /// Checked stays false and ItemIcon stays null; displayOrder defaults to null.
        /// </summary>
        public ItemFilterFullTextSearchViewModel(long id, string label, int? displayOrder = null)
        {
            this.ItemId = id;
            this.ItemLabel = label;
            this.DisplayOrder = displayOrder;
        }

        /// <summary>
        /// Reads the label through GetLabel and takes Id.Value, so the choice's Id must be set;
        /// Checked stays false.
        /// </summary>
        public ItemFilterFullTextSearchViewModel(ValueListChoice valueListChoice)
        {
            this.ItemId = valueListChoice.Id.Value;
            this.ItemLabel = valueListChoice.GetLabel();
            this.DisplayOrder = valueListChoice.DisplayOrder;
            this.ItemIcon = valueListChoice.PicturePath;
        }

    }
}
