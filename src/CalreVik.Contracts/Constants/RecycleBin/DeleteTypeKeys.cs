/*
 * Lists the delete origins as string constants set through nameof, so each value always equals its
 * member name and renaming a member changes the stored text.
 */
namespace CalreVik.Contracts.Constants.RecycleBin;

/// <summary>
/// Contains the different type of delete.
/// </summary>
public static class DeleteTypeKeys
{
    public const string Manual = nameof(Manual);
    public const string Schedule = nameof(Schedule);
    public const string Domain = nameof(Domain);
    public const string Workflow = nameof(Workflow);
    public const string Api = nameof(Api);
    public const string Csv = nameof(Csv);
}
