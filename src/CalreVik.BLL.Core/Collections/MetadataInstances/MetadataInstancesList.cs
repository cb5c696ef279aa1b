/*
 * Bundles an array of data rows with their column schema and a separately set result count.
 */
namespace CalreVik.BLL.Core.Collections.MetadataInstances
{
    using System.Data;

    public class MetadataInstancesList
    {
        public long NumberOfResults { get; set; }

        public DataRow[] Results { get; set; }

        public DataColumnCollection Columns { get; set; }
    }
}
