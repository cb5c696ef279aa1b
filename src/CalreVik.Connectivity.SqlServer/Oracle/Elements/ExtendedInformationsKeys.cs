/*
 * Groups constant string keys by element kind; the table element group defines one key,
 * "Expression".
 */
namespace CalreVik.Connectivity.Oracle.Elements
{
    public static class ExtendedInformationsKeys
    {
        #region TableElementKeys Class
        public static class TableElementKeys
        {
            public const string Expression = "Expression";
        }
        #endregion
    }
}
