/*
 * Declares compile-time string constants: three lowercase data source type values, followed by two
 * capitalized names for data sources and parameters.
 */
namespace CalreVik.Connectivity.Tableau.Consts
{
    public class DataSourceTypeConsts
    {
        public const string RegularDataSource = "federated";
        public const string CustomizedDataSource = "sqlproxy";
        public const string DataPrep = "hyper";
        public const string Datasources = "Datasources";
        public const string ParametersConnectionName = "Parameters";
    }
}
