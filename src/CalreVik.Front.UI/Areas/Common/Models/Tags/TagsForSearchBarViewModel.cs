/*
 * Wraps the tag view models shown in the search bar; the constructor starts the list empty rather
 * than null.
 */
using System.Collections.Generic;


namespace CalreVik.Front.UI.Areas.Common.Models.Tags
{
    public class TagsForSearchBarViewModel
    {

        public TagsForSearchBarViewModel()
        {
            Tags = new List<TagViewModel>();
        }

        public List<TagViewModel> Tags { get; set; }


    }
}
