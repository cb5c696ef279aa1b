/*
 * Task state names; InProgress is the literal "In Progress" with a space, while the rest equal
 * their member names.
 */
namespace CalreVik.Contracts.Constants.Tasks;

public static class TaskStatesKey
{
    public const string Created = nameof(Created);
    public const string InProgress = "In Progress";
    public const string Finished = nameof(Finished);
    public const string Closed = nameof(Closed);
    public const string Refused = nameof(Refused);
}
