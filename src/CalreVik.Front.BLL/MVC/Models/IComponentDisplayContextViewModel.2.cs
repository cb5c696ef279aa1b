using CalreVik.Front.BLL.Enums;

namespace CalreVik.Front.BLL.MVC.Models
{
    /// <summary>
    ///     This interface manage the displaying context for one view
    ///     It handles :
    ///     - Display of elements
    ///     - Context menu
    /// </summary>
    public interface IComponentDisplayContextViewModel : IHelpComponentViewModel, IRightMenuComponentViewModel
    {
        /// <summary>
        ///     Is the help visible
        /// </summary>
        bool DisplayingHelp { get; set; }

        /// <summary>
        ///     Are the tags display below the search bar
        /// </summary>
        bool DisplayingTagsBelowSearchBar { get; set; }

        /// <summary>
        ///     Is the user profile button displayed ?
        /// </summary>
        bool DisplayingUserProfileButton { get; set; }

        /// <summary>
        ///     Is the user welcome message displayed
        /// </summary>
        bool DisplayingWelcomeMessage { get; set; }

        /// <summary>
        ///     Is the advanced search button displayed
        /// </summary>
        bool DisplayingAdvancedSearchButton { get; set; }

        /// <summary>
        /// Is the Top bar  displayed
        /// </summary>
        bool DisplayingTopBar { get; set; }

        /// <summary>
        /// Is the right menu displayed
        /// </summary>
        bool DisplayingRightMenu { get; set; }
    }

    /// <summary>
    /// Labels used by the context help for the current area, controller and action.
    /// </summary>
    public interface IHelpComponentViewModel
    {
        /// <summary>
        ///     Controller's label in context's help
        /// </summary>
        string ControllerLabel { get; set; }

        /// <summary>
        ///     Action's label in context's help
        /// </summary>
        string ActionLabel { get; set; }

        /// <summary>
        ///     Area's label in context's help
        /// </summary>
        string AreaLabel { get; set; }
    }

    /// <summary>
    /// Gives a view its right menu context, used to choose resources.
    /// </summary>
    public interface IRightMenuComponentViewModel
    {
        /// <summary>
        /// The right menu context
        /// It's use for ressource
        /// </summary>
        RightMenuContextMenu RightMenuContext { get; set; }
    }
}
