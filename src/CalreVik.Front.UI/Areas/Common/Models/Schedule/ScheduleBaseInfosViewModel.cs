/*
 * Fills the header view model of a schedule page from a schedule, its optional connector and its
 * optional technology menu, together with flags and messages the caller computes. Load reads the
 * technology label and id and the connection name and id, then picks the active menu entry.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Common.Models.Schedule
{
    public class ScheduleBaseInfosViewModel
    {
        public long ScheduleId { get; set; }

        public string Alias { get; set; }

        public string Description { get; set; }

        public string ConnectionName { get; set; }

        public bool AuthorizeGoToConnection { get; set; }

        public long ConnectionId { get; set; }

        public string ActiveMenu { get; set; }

        public string ScheduleTechnologyLabel { get; set; }

        public long ScheduleTechnologyId { get; set; }

        public long? ConnectionIdWithSameParameters { get; set; }

        public long? AgentId { get; set; }

        public string CreateConnectionWarningMessage { get; set; }

        public bool IsCsvImport { get; set; }

        public void Load(CalreVik.BLL.Core.Entities.Scheduler.Schedule schedule, ScheduleConnector connector, ScheduleTechnologyMenu scheduleTechnologyMenu, bool authorizeGoToConnection, long? connectionIdWithSameParameters, string createConnectionWarningMessage)
        {
            ScheduleTechnologyLabel = schedule.ScheduleTechnology.GetLabel();
            long? scheduleTechId = schedule.GetScheduleTechnologyId();
            // The message is built before the call, so schedule.Id must be set even when the
            // technology id is present. A null technology id throws with that message.
            ScheduleTechnologyId = scheduleTechId.GetValueOrThrow($"The schedule technology Id for the schedule with id {schedule.Id.Value} was null");
            AgentId = schedule.ScheduleAgentId;
            CreateConnectionWarningMessage = createConnectionWarningMessage;
            ScheduleTechnologyMenu menu = scheduleTechnologyMenu;
            AuthorizeGoToConnection = authorizeGoToConnection;
            Alias = schedule.Alias;
            Description = schedule.Description;

            // Without a connector, ConnectionName stays null and ConnectionId keeps its prior
            // value, which is 0 on a new instance.
            if (connector != null)
            {
                ConnectionName = connector.Name;
                ConnectionId = connector.Id.Value;
            }

            ConnectionIdWithSameParameters = connectionIdWithSameParameters;
            ScheduleId = schedule.Id.Value;

            // This is only ever set to true here, so it stays false on a new instance for other
            // categories.
            if (schedule.ScheduleTechnology.CategoryInternalName == "Csv")
            {
                IsCsvImport = true;
            }

            // A supplied menu wins. Otherwise the four CSV import technologies map to
            // Import_CSVResults, and any other technology leaves ActiveMenu unchanged.
            if (menu != null)
            {
                ActiveMenu = menu.Menu.InternalName;
            }
            else if (schedule.ScheduleTechnology.InternalName == "Csv_Metadata" ||
                     schedule.ScheduleTechnology.InternalName == "Csv_Association" ||
                     schedule.ScheduleTechnology.InternalName == "Csv_DataQuality" ||
                     schedule.ScheduleTechnology.InternalName == "Csv_MetadataTranslations")
            {
                ActiveMenu = "Import_CSVResults";
            }
        }
    }
}
