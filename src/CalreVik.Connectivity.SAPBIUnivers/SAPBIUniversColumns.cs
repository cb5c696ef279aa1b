namespace CalreVik.Connectivity.SAPBIUnivers
{
    /// <summary>
    /// One column of a universe table and where it is found: base, table and, for a derived
    /// table, the physical columns ("base.table.column") it reads.
    /// </summary>
    public class SAPBIUniversColumns
    {
        public string _strColonne = "";
        public string _strTable = "";
        public string _strBase = "";
        /// <summary>
        /// "base.table.column" (or "table.column" without a base), used to find the column.
        /// </summary>
        public string _strConcat = "";
        public bool _blnIsDerived;
        public bool _isStarModel;
        public List<string> _strPhysiqueCol = new List<string>();
    }
}
