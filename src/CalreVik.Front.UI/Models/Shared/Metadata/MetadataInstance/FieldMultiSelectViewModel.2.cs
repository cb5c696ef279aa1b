using Autofac;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.ValueLists;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.UIComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance
{
    /// <summary>
    /// MultiSelect view model for Field.
    /// </summary>
    public class FieldMultiSelectViewModel
    {
        private readonly IValueListsReadoutService _valueListsReadoutService;

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldMultiSelectViewModel"/> class.
        /// </summary>
        public FieldMultiSelectViewModel()
        {
            // Resolved from the global container at construction, so the container must be built
            // before this model is created, including during model binding.
            _valueListsReadoutService = DependencyLocator.Container.Resolve<IValueListsReadoutService>();
        }

        /// <summary>
        /// Gets or sets the selected valuelist id.
        /// </summary>
        public long? ValueListId { get; set; }

        /// <summary>
        /// Gets or sets the list of selectable value list choices.
        /// </summary>
        public List<ValueListChoiceSelectListItem> SelectListItems { get; set; }

        /// <summary>
        /// Gets or sets the max number of choice.
        /// </summary>
        public int MaxSelectionCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user can add new values to the value list.
        /// </summary>
        public bool UserCanAddValues { get; set; }

        /// <summary>
        /// Gets or sets the selected items list.
        /// </summary>
        public List<long> SelectedItems { get; set; }

        /// <summary>
        /// Loads the specified <see cref="CalreVik.BLL.Core.Entities.Meta.Field"/>.
        /// </summary>
        /// <param name="field">The <see cref="CalreVik.BLL.Core.Entities.Meta.Field"/>.</param>
        public void Load(Field field)
        {
            // The field must already have an id; Value throws on a field that is not saved.
            ValueListsEntry valueList = _valueListsReadoutService.GetValuesListForActiveDomain(field.Id.Value);
            // With no value list for the active domain, every property keeps its default and
            // SelectListItems and SelectedItems stay null.
            if (valueList == null)
                return;

            ValueListId = valueList.Id;
            // A list with no limit allows one choice; for example, a null MaxSelectionCount gives
            // 1.
            MaxSelectionCount = valueList.MaxSelectionCount ?? 1;
            // Every choice must have an id, since Value throws on an unsaved choice.
            var valueListChoices = valueList.ListChoices.Select(lc => new ValueListChoiceSelectListItem
            {
                ValueListChoiceLabel = lc.Name,
                ValueListChoiceId = lc.Id.Value,
                Selected = lc.IsDefault,
                DisplayOrder = lc.DisplayOrder
            }).ToList();
            if (valueList.AlphabeticalSort)
            {
                // Sorted by label with the default string comparer, for example "Beta" before
                // "alpha" is not guaranteed; otherwise by DisplayOrder, where ties keep the list
                // order.
                SelectListItems = valueListChoices.OrderBy(vlc => vlc.ValueListChoiceLabel).ToList();
            }
            else
            {
                SelectListItems = valueListChoices.OrderBy(vlc => vlc.DisplayOrder).ToList();
            }
            // Default choices start selected, so a new value shows its defaults preselected, in
            // the same order as the sorted list.
            SelectedItems = SelectListItems.Where(i => i.Selected).Select(i => i.ValueListChoiceId).ToList();

            UserCanAddValues = valueList.UserCanAddValues;
        }
    }
}
