/*
 * Holds a role's id, label and description, plus a tick flag, for choosing the roles that may use
 * a transition.
 */
using CalreVik.BLL.Core.Entities.Security;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class RoleInTransitionViewModel
    {

        public long Id { get; set; }

        public string Label { get; set; }

        public string Description { get; set; }

        public bool IsChecked { get; set; }

        public void Load(Role role)
        {
            // Id.Value throws InvalidOperationException when the role has no Id.
            Id= role.Id.Value;
            Description = role.GetDescription();
            Label= role.GetLabel();
        }
    }
}
