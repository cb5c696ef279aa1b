/*
 * Carries what a view needs to show and edit the tags of one metadata item: its id, the tags
 * already assigned, the selected choice ids, and the user's creation and assignment rights. Both
 * lists start empty after construction, so views can enumerate them without null checks.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Framework.Extensions;
using System.Collections.Generic;


namespace CalreVik.Front.UI.Areas.Common.Models.Tags
{
    public class TagsFromMetadataViewModel
    {

        public TagsFromMetadataViewModel()
        {
            AssignedTags = new List<TagViewModel>();
            SelectedListChoices = new List<long>();
        }

        public long MetadataId { get; set; }

        public List<long> SelectedListChoices { get; set; }

        public bool HasCreationRight { get; set; }

        public bool HasAssignmentRight { get; set; }


        public List<TagViewModel> AssignedTags { get; set; }

        public bool FromImpactAnalysis { get; set; }



    }
}
