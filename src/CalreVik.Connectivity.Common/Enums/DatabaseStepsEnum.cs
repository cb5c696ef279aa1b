/*
 * Database extraction steps numbered in tens. StepEnumSelector casts an integer step to this enum
 * to get the step's name.
 */
namespace CalreVik.Connectivity.Common.Enums
{
    public enum DatabaseStepsEnum
    {
        ExtractDatabases = 10,
        ExtractSchemata = 20,
        ExtractTables = 30,
        ExtractConstraints = 40,
        ExtractViews = 50,
        ExtractFunctions = 60,
        ExtractColumns = 70,
        ExtractSynonym = 80,
        ExtractDBLink = 90,
        ExtractDataProducts = 100,
        ExtractSemanticViews = 110,
    }
}
