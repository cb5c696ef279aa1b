/*
 * Row model for the user group grid: the constructor takes a translation provider, and
 * LoadUserGroups fills the row from a UserGroup entity.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroups
{
    public class UserGroupsGridViewModel
    {
        private readonly IUITranslationProvider _translationProvider;

        public UserGroupsGridViewModel(IUITranslationProvider translationProvider)
        {
            _translationProvider = translationProvider;
        }

        public void LoadUserGroups(UserGroup userGroup)
        {
            // A group without an identifier shows as Id 0, not as an empty value.
            Id = userGroup.Id.GetValueOrDefault();
            InternalName = userGroup.GetLabel();
            Description = userGroup.GetDescription();
            // IsLdap is false for every group loaded here; only IsActiveDirectoryGroup is taken
            // from the entity.
            IsLdap = false;
            IsActiveDirectoryGroup = userGroup.IsActiveDirectoryGroup;
        }

        public long Id { get; set; }
        public string InternalName { get; set; }
        public string Description { get; set; }
        public bool IsLdap { get; set; }
        public bool IsActiveDirectoryGroup { get; set; }
    }
}
