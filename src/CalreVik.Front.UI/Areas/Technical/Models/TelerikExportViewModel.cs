/*
 * Identifies an item by id, name and description, built either all at once or empty and then
 * filled in.
 */
namespace CalreVik.Front.UI.Areas.Technical.Models;

public class TelerikExportViewModel
{
    public TelerikExportViewModel(long id, string name, string description)

    {
        Id = id;
        Name = name;
        Description = description;
    }

    /// <summary>
    /// Leaves Id at 0 and both strings null.
    /// </summary>
    public TelerikExportViewModel()
    {
    }

    public long Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
}
