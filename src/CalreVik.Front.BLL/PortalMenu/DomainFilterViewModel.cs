/*
 * View models for a domain filter: each item carries the label, value and rendering options of one
 * Kendo input group entry, and the filter holds those items, the selected domain ids and the
 * action, controller and area route values.
 */
using Kendo.Mvc.UI;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.PortalMenu
{
    public class DomainFilterItemViewModel: IInputGroupItem
    {
        public IDictionary<string, object> HtmlAttributes { get; set; }
        public string CssClass { get; set; }
        public bool? Enabled { get; set; }
        public bool? Encoded { get; set; }
        public string Label { get; set; }
        public string Value { get; set; }
    }

    public class DomainFilterViewModel
    { 
        public List<DomainFilterItemViewModel> Domains { get; set; }
        public string[] SelectedDomainIds { get; set; }
        public string FilterName { get; set; }
        public string Action { get; set; }
        public string Controller { get; set; }
        public string Area { get; set; }

        /// <summary>
        /// Domains starts as an empty list, so items can be added without a null check, while
        /// SelectedDomainIds stays null until it is set.
        /// </summary>
        public DomainFilterViewModel(string name) 
        {
            Domains = new List<DomainFilterItemViewModel> { };
            this.FilterName = name;
        }

    }
}
