namespace CalreVik.Front.BLL.MVC.Models;

/// <summary>
/// Common interface for all view model that can be used the enable/disable feature
/// </summary>
public interface IGridViewModelSelectable
{
    /// <summary>
    /// Both are read-only: grid code reads the row id and whether the row can be selected.
    /// </summary>
    long Id { get; }
    bool Selectable { get; }
}
