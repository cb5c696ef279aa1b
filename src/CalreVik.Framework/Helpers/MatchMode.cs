/*
 * Lists how a set of conditions must match: all, any, or none.
 */
namespace CalreVik.Framework.Helpers
{
    public enum MatchMode
    {
        All = 0,
        Any = 1,
        None = 2
    }
}
