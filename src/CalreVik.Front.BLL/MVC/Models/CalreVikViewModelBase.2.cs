/*
 * Provides a view model base that carries page-chrome flags and labels shared by the component
 * view-model interfaces it implements. These cover help display, the right menu, the top bar and
 * action-tracking data.
 */
using CalreVik.Front.BLL.Enums;

namespace CalreVik.Front.BLL.MVC.Models
{
    public class CalreVikViewModelBase : IComponentDisplayContextViewModel, IHelpComponentViewModel, IRightMenuComponentViewModel, IComponentActionTrackingViewModel
    {
        public string ControllerLabel { get; set; }
        public string ActionLabel { get; set; }
        public string AreaLabel { get; set; }
        public bool DisplayingHelp { get; set; }
        public bool DisplayingTagsBelowSearchBar { get; set; }
        public bool DisplayingUserProfileButton { get; set; }
        public bool DisplayingWelcomeMessage { get; set; }
        public bool ActiveActionTracking { get; set; }
        public string ActionTrackingContext { get; set; }
        /// <summary>
        /// This is nullable, so tracking can run without a metadata id.
        /// </summary>
        public long? MetadataIdActionTracking { get; set; }
        public string SearchContentActionTracking { get; set; }
        /// <summary>
        /// Only the advanced search button and the top bar default to shown. Every other display
        /// flag starts false until a controller sets it.
        /// </summary>
        public bool DisplayingAdvancedSearchButton { get; set; } = true;
        public bool DisplayingRightMenu { get; set; }
        public bool DisplayingTopBar { get; set; } = true;
        public RightMenuContextMenu RightMenuContext { get; set; }
    }
}
