/*
 * Reporting steps, from repositories to documents to data sources, numbered 10, 20 and 30.
 */
namespace CalreVik.Connectivity.Common.Enums
{
	public enum ReportingStepsEnum
	{
		GetRepositories = 10,
		GetDocuments = 20,
		GetDataSources = 30
	}
}
