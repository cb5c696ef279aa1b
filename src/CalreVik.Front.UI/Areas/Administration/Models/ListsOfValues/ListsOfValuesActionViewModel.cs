/*
 * Backs the create and edit form for a value list. Load copies a stored list into the model, and a
 * null Id marks a new list. Attributes on the name, description and maximum selection count
 * properties drive their validation when MVC binds a posted form.
 */
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.ModelBinders;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues
{
    public class ListsOfValuesActionViewModel : CalreVikViewModelBase
    {
        public ListsOfValuesActionViewModel(
          IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
        }

        public ListsOfValuesActionViewModel()
        { }

        public long? Id { get; set; }

        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string LabelName { get; set; }

        /// <summary>
        /// The description is limited to 1000 characters and is bound through
        /// NormalizedStringModelBinder.
        /// </summary>
        [LocalizedStringLength(1000, "Generic.Errors", "InvalidMaxLength")]
        [ModelBinder(typeof(NormalizedStringModelBinder))]
        public string LabelDescription { get; set; }

        public bool IsNew { get { return Id.HasValue == false; } }

        public bool UserCanAddValues { get; set; }

        [LocalizedDisplayName("UI.Administration.ListsOfValuesAction", "maxSelectionCount")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        [RegularExpression("([1-9][0-9]*)", ErrorMessage = "Count must be a natural number")]
        public int? MaxSelectionCount { get; set; }

        public bool UserCanDeleteValueList { get; set; }

        public bool CustomizedSort { get; set; }

        public bool IsProtected { get; set; }

        public void Load(ValueList valueList)
        {
            // Throws InvalidOperationException when the value list has no Id.
            Id = valueList.Id!.Value;
            LabelName = valueList.GetLabel();
            LabelDescription = valueList.GetDescription();
            UserCanAddValues = valueList.UserCanAddValues;
            MaxSelectionCount = valueList.MaxSelectionCount;
            IsProtected = valueList.IsProtected;
            // Stored as the opposite flag, so AlphabeticalSort true gives CustomizedSort false.
            CustomizedSort = !valueList.AlphabeticalSort;
        }
    }
}
