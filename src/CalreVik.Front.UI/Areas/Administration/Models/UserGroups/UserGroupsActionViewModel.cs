/*
 * Form model for creating or editing a user group. Load copies the label, description, identifier
 * and the two flags from a UserGroup entity. IsNew reports a new group whenever Id is null, so it
 * stays false after any load from a group that has an identifier. InternalName is the only field
 * marked required, with a localized label and error text.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroups
{
    public class UserGroupsActionViewModel : CalreVikViewModelBase, IParameterElementModel
    {
		public long? Id { get; set; }

		[LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string? InternalName { get; set; }

		public string? InternalDescription { get; set; }

		public bool UserDeletable { get; set; }

		public bool IsActiveDirectoryGroup { get; set; }

		public bool IsNew
		{
			get
			{
				return !Id.HasValue;
			}
		}

		public void Load(UserGroup userGroup)
		{
			InternalName = userGroup.GetLabel();
			InternalDescription = userGroup.GetDescription();
			Id = userGroup.Id;
			UserDeletable = userGroup.UserDeletable;
			IsActiveDirectoryGroup = userGroup.IsActiveDirectoryGroup;
		}
    }
}
