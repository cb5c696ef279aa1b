/*
 * Lists three outcomes of invoking a predicate, so a failed invocation stays distinct from a False
 * result.
 */
namespace CalreVik.BLL.Core.Utilities.Predicates
{

    internal enum PredicateInvokeResult
    {
        True,
        False,
        Failed
    }
}
