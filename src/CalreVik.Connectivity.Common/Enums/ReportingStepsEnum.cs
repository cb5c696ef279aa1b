/*
 * Reporting extraction steps, from repositories through documents to data sources.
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
