/*
 * Names technology categories, each value spelled as its constant's name; most match a region name
 * in ScheduleTechnologyKeys, while the Csv-prefixed technologies there sit in regions named
 * Reference and Automatic.
 */
namespace CalreVik.Contracts.Constants.Scheduler;

public class ScheduleTechnologyCategoryKeys
{
    public const string Bdd = "Bdd";
    public const string Csv = "Csv";
    public const string Etl = "Etl";
    public const string DataVisualization = "DataVisualization";
    public const string Notification = "Notification";
    public const string Workflow = "Workflow";
    public const string Export = "Export";
    public const string Schedule = "Schedule";
    public const string Indexer = "Indexer";
    public const string ConnectivityConnection = "ConnectivityConnection";
}
