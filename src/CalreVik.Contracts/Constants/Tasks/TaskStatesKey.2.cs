/*
 * Lists five task states; InProgress is stored with a space as "In Progress", unlike the other
 * four.
 */
namespace CalreVik.Contracts.Constants.Tasks
{
    public static class TaskStatesKey
    {
        public const string Created = "Created";
        public const string InProgress = "In Progress";
        public const string Finished = "Finished";
        public const string Closed = "Closed";
        public const string Refused = "Refused";
    }
}
