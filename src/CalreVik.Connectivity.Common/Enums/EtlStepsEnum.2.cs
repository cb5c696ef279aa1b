/*
 * ETL extraction steps numbered in tens from 10 to 90, named by StepEnumSelector for Etl
 * connectivity.
 */
namespace CalreVik.Connectivity.Common.Enums
{
	public enum EtlStepsEnum
	{
		ExtractProjects = 10,
		ExtractTraitements = 20,
		ExtractTransformations = 30,
		ExtractConnections = 40,
		ExtractDatasets = 50,
		ExtractDatabases = 60,
		ExtractFiles = 70,
		ExtractParameters = 80,
		ExtractLinkBetweenEntity = 90
	}
}
