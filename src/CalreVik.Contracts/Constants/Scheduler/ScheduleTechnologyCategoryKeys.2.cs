/*
 * Technology category names in two regions, agent and local. Each category heads a matching region
 * of values in ScheduleTechnologyKeys.
 */
namespace CalreVik.Contracts.Constants.Scheduler
{
    public class ScheduleTechnologyCategoryKeys
    {
        #region Schedule agent
        public const string Bdd = "Bdd";
        public const string Csv = "Csv";
        public const string Etl = "Etl";
        #endregion

        #region Schedule local
        public const string DataVisualization = "DataVisualization";
        public const string Notification = "Notification";
        public const string Workflow = "Workflow";
        #endregion
    }
}
