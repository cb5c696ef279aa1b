namespace CalreVik.Front.UI.Areas.AdvancedModule.Models;

/// <summary>
/// Class that represents a bread crumb element
/// </summary>
public class BreadCrumbElementViewModel
{
    /// <summary>
    /// Gets the main label of the element
    /// </summary>
    /// <value>The main label of the element</value>
    public string ElementMainLabel { get; set; }

    /// <summary>
    /// Gets the id of the element
    /// </summary>
    /// <value>The id of the element</value>
    public long ElementId { get; set; }

    /// <summary>
    /// Gets the url to redirect the user if he wants to see more
    /// about the element
    /// </summary>
    /// <value>The url to redirect the user if he wants to see more
    /// about the element</value>
    public string ElementUrl { get; set; }

    /// <summary>
    /// Gets the anchor for the icon displayed in bread crumb
    /// </summary>
    /// <value>The anchor for the icon displayed in bread crumb</value>
    public string IconPath { get; set; }

    /// <summary>
    /// Gets or sets the element type (e.g metadata or association)
    /// </summary>
    /// <value>The element type (e.g metadata or association)</value>
    public string ElementType { get; set; }
}
