/*
 * Fills multi-select settings for a metadata field from its value list. The constructor gets the
 * value-list service from the static container, and Load then asks it for the list that applies to
 * a field in a domain. The list's choices become select items, sorted either by label or by
 * display order, and the default choices give the preselected ids. If no list is found, nothing is
 * set.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.ValueLists;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.UIComponentModel;

namespace CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

public class FieldMultiSelectViewModel
{
    public FieldMultiSelectViewModel()
    {
        // Resolution happens at construction, so the static container must be ready before any
        // instance is created.
        _valueListsReadoutService = DependencyLocator.Container.Resolve<IValueListsReadoutService>();
    }
    
    private readonly IValueListsReadoutService _valueListsReadoutService;

    public long? ValueListId { get; set; }
    public List<ValueListChoiceSelectListItem> SelectListItems { get; set; }
    public int MaxSelectionCount { get; set; }
    public bool UserCanAddValues { get; set; }
    public List<long> SelectedItems { get; set; }
    public bool IsPictureList { get; set; }

    public void Load(Field field, long? domainId)
    {
        // field.Id must be set; a null Id makes .Value throw InvalidOperationException.
        var valueList = _valueListsReadoutService.GetValuesListFor(domainId, field.Id!.Value);
        // With no value list, ValueListId stays null, both lists stay null and the counts and
        // flags keep their defaults.
        if (valueList != null)
        {
            ValueListId = valueList.Id;
            // A missing maximum becomes 1, so the control allows a single choice.
            MaxSelectionCount = valueList.MaxSelectionCount ?? 1;
            var availableValues = valueList.ListChoices.Select(lc => new ValueListChoiceSelectListItem
                {
                    ValueListChoiceLabel = lc.Name,
                    ValueListChoiceId = lc.Id!.Value,
                    Selected = lc.IsDefault,
                    DisplayOrder = lc.DisplayOrder,
                    PictureKey = lc.PicturePath
                })
                .ToList();

            // Sorting follows the list's flag: by label when AlphabeticalSort is true, otherwise
            // by DisplayOrder.
            if (valueList.AlphabeticalSort)
                SelectListItems =
                    availableValues.OrderBy(vlc => vlc.ValueListChoiceLabel).ToList();
            else
                SelectListItems = availableValues.OrderBy(vlc => vlc.DisplayOrder).ToList();
            // Preselected ids come from choices marked as default, in the same sorted order as the
            // items.
            SelectedItems = SelectListItems.Where(i => i.Selected)
                .Select(i => i.ValueListChoiceId)
                .ToList();
            UserCanAddValues = valueList.UserCanAddValues;
            IsPictureList = valueList.IsPictureList;
        }
    }
}
