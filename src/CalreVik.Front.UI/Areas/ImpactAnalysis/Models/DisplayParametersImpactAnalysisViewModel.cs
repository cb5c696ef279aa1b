/*
 * Builds the link-label display mode picker with one select item per
 * LinkLabelDisplayModeImpactAnalysisEnum member. Each item is valued by the member's name and
 * labelled with a translation. Both constructors fill the list, and the two-argument one also
 * preselects the given mode by its name, which matches the item values.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.ImpactAnalysis;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class DisplayParametersImpactAnalysisViewModel
    {
        public DisplayParametersImpactAnalysisViewModel(LinkLabelDisplayModeImpactAnalysisEnum linkLabelDisplayMode, IUITranslationProvider uITranslationProvider)
            : this(uITranslationProvider)
        {
            // Enum.GetName returns null for a value with no defined member, such as a cast
            // integer. The ! only silences the nullable warning, so LinkLabelDisplayModeSelected
            // would then be null.
            LinkLabelDisplayModeSelected = Enum.GetName(typeof(LinkLabelDisplayModeImpactAnalysisEnum), linkLabelDisplayMode)!;
        }

        public DisplayParametersImpactAnalysisViewModel(IUITranslationProvider uITranslationProvider)
        {
            LoadLinkLabelDisplayModes(uITranslationProvider);
        }

        public string LinkLabelDisplayModeSelected { get; set; }

        public List<SelectListItem> LinkLabelDisplayModesSelectable { get; set; }

        private void LoadLinkLabelDisplayModes(IUITranslationProvider uITranslationProvider)
        {
            LinkLabelDisplayModesSelectable = new List<SelectListItem>();

            var linkLabelDisplayModes = Enum.GetValues(typeof(LinkLabelDisplayModeImpactAnalysisEnum));

            foreach (var linkLabelDisplayModeEnum in linkLabelDisplayModes)
            {
                var internalName = Enum.GetName(typeof(LinkLabelDisplayModeImpactAnalysisEnum), linkLabelDisplayModeEnum);
                // The translation key follows the member name, so a member named Full is looked up
                // as labelForLinkLabelDisplayMode_Full in the UI.AdvancedModule.ImpactAnalysis
                // section. Renaming a member needs a matching translation key.
                var key = "labelForLinkLabelDisplayMode_" + internalName;
                LinkLabelDisplayModesSelectable.Add(new SelectListItem() { Value = internalName, Text = uITranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", key) });
            }
        }
    }
}
