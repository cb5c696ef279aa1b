/*
 * Holds a shared, writable item count of 1000 for SQL IN clauses.
 */
namespace CalreVik.Framework.Consts
{
    public class SqlExecutionConsts
    {
        public static int OptimizedNumberOfItemsForSqlInClause = 1000;
    }
}
