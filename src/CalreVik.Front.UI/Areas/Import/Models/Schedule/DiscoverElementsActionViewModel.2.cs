/*
 * Holds one node of a tree of discovered elements, with flags for selection, expansion, editing
 * and read-only state, child nodes of the same type and dynamic parameter elements. The
 * constructor starts both lists empty and sets Checkable to true.
 */
using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Models.Schedule
{
    public class DiscoverElementsActionViewModel
    {
        public string Id { get; set; }
        public bool EditMode { get; set; }
        public bool Selected { get; set; }
        public bool Expanded { get; set; }
        public bool HasChildren { get; set; }
        public bool ReadOnly { get; set; }
        public string InternalName { get; set; }
        public string Value { get; set; }
        public List<string> DataBaseList { get; set; }
        /// <summary>
        /// Removes every dot from Id, so "a.b.c" gives "abc". Id must be set before this is read.
        /// </summary>
        public string IdForMultiSelect => Id.Replace(".", "");
        public List<DiscoverElementsActionViewModel> ChildElement { get; set; }
        public List<DynamicParameterElementViewModel> ParametersElements { get; set; }
        public string TypeElement { get; set; }

        public bool Checkable { get; set; }

        public DiscoverElementsActionViewModel()
        {
            ParametersElements = new List<DynamicParameterElementViewModel>();
            ChildElement = new List<DiscoverElementsActionViewModel>();
            Checkable = true;
        }
    }
}
