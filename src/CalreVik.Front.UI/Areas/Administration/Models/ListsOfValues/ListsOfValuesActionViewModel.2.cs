/*
 * Form model for creating or editing a value list, where a null `Id` marks a new one. `Load`
 * copies the settings from a `ValueList` and stores the inverse of `AlphabeticalSort` as
 * `CustomizedSort`.
 */
using System.ComponentModel.DataAnnotations;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues
{
	public class ListsOfValuesActionViewModel : CalreVikViewModelBase
	{
		public ListsOfValuesActionViewModel()
		{
			
		}

		public long? Id { get; set; }

		[LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
		[LocalizedRequired("Generic.Errors", "FieldMandatory")]
		public string LabelName { get; set; }

		public string LabelDescription { get; set; }

		public bool IsNew => !Id.HasValue;

		public bool UserCanAddValues { get; set; }

		/// <summary>
		/// `RegularExpressionAttribute` must match the whole value, so "12" passes while "0", "05"
		/// and "-1" fail.
		/// </summary>
		[LocalizedDisplayName("UI.Administration.ListsOfValuesAction", "maxSelectionCount")]
		[LocalizedRequired("Generic.Errors", "FieldMandatory")]
		[RegularExpression("([1-9][0-9]*)", ErrorMessage ="Count must be a natural number")]
		public int? MaxSelectionCount { get; set; }
		
		public bool UserCanDeleteValueList { get; set; }
		
		public bool CustomizedSort { get; set; }
		
		public bool IsProtected { get; set; }

		/// <summary>
		/// `UserCanDeleteValueList` is not set here and keeps whatever the caller assigns.
		/// </summary>
		public void Load(ValueList valueList)
		{
			Id               = valueList.Id.Value;
			LabelName        = valueList.GetLabel();
			LabelDescription = valueList.GetDescription();
			UserCanAddValues = valueList.UserCanAddValues;
			MaxSelectionCount = valueList.MaxSelectionCount;
			IsProtected = valueList.IsProtected;
			CustomizedSort = !valueList.AlphabeticalSort;
		}
	}
}
