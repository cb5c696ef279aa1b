/*
 * Connectivity categories with fixed values; StepEnumSelector handles Database, Etl and Reporting
 * but throws for Csv.
 */
namespace CalreVik.Connectivity.Common.Enums
{
	public enum ConnectivityTypeEnum
	{
		Database = 0,
		Etl = 1,
		Reporting = 2,
		Csv = 3
	}
}
