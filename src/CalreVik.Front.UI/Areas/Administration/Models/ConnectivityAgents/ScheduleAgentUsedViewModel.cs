/*
 * Lists what depends on a schedule agent. ScheduleAgentUsedViewModel holds the agent, counts of
 * the schedules and connectors that use it, and the element rows.
 * ScheduleAgentUsedForElementViewModel builds each row from either a schedule or a connector. Each
 * row gets a name and a link, and the link is built with IUrlHelper only when the user holds the
 * matching rights. The row then records its element type, which feeds the combined label.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Popin;
using CalreVik.Front.BLL.Popin.ScheduleAgent;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.ConnectivityAgents
{
    /// <summary>
    /// This class is the View Model for all technology that are Using a ScheduleAgent
    /// </summary>
    public class ScheduleAgentUsedViewModel
    {
        public long ScheduleAgentId { get; set; }

        public string ScheduleAgentLabel { get; set; }

        public int ScheduleUsingScheduleAgentCount { get; set; }

        public int ConnectorUsingScheduleAgentCount { get; set; }

        public List<ScheduleAgentUsedForElementViewModel> ElementsUsingScheduleAgent { get; set; }

        public ScheduleAgentUsedViewModel()
        {
            ElementsUsingScheduleAgent = new List<ScheduleAgentUsedForElementViewModel>();
        }
    }
    public class ScheduleAgentUsedForElementViewModel : PopinElementUsingDependencyModelBase
    {
        private readonly IUrlHelper _urlHelper;

        public ElementTypeUsingScheduleAgentEnum ElementType { get; set; }

        /// <summary>
        /// Appends the type's description in brackets. For example, Label "Nightly" with a type
        /// whose description is "Schedule" gives "Nightly (Schedule)".
        /// </summary>
        public string LabelWithType => Label + " (" + ElementType.GetDescription() + ")";

        /// <summary>
        /// Takes an IUrlHelper because both load methods build their links with it.
        /// </summary>
        public ScheduleAgentUsedForElementViewModel(IUrlHelper urlHelper)
        {
            _urlHelper = urlHelper;
        }

        public void LoadFromSchedule(Schedule schedule, bool userHasConnectivityRights)
        {
            // Without rights the link is an empty string, not null. With rights it points to the
            // History action of ScheduleHistory in the Import area, keyed by the schedule id.
            string link = userHasConnectivityRights ? _urlHelper.Action("History", "ScheduleHistory", new { Area = "Import", id = schedule.Id }) : string.Empty;
            Load(schedule.Alias, link);
            ElementType = ElementTypeUsingScheduleAgentEnum.Schedule;
        }

        public void LoadFromConnector(ScheduleConnector connector, bool userHasAccessToConnectors)
        {
            // The route values carry no connector id, so this link opens the general connection
            // list in the Import area rather than this connector.
            string link = userHasAccessToConnectors ? _urlHelper.Action("GetListOfConnections", "ConnectivityConnection", new { Area = "Import" }) : string.Empty;
            Load(connector.Name, link);
            ElementType = ElementTypeUsingScheduleAgentEnum.Connector;
        }
    }
}
