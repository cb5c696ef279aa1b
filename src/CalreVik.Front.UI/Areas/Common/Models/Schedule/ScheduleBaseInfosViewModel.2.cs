/*
 * Fills a view model with a schedule's alias, description, technology label and id, and the menu
 * to highlight, by resolving the schedule services from the global container inside Load.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Contracts.Meta;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.AppSettings;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.Front.UI.Areas.Common.Models.Schedule
{
    public class ScheduleBaseInfosViewModel
    {
        public long ScheduleId { get; set; }
        public string Alias { get; set; }
        public string Description { get; set; }
        public string ActiveMenu { get; set; }

        public string ScheduleTechnologyLabel { get; set; }

        public long ScheduleTechnologyId { get; set; }
        public void Load(long scheduleId)
        {
            var scheduleService = DependencyLocator.Container.Resolve<IScheduleService>();
            var scheduleMenuService = DependencyLocator.Container.Resolve<IScheduleTechnologyMenuService>();

            // The returned schedule and its technology are dereferenced directly, so Load requires
            // an existing schedule that has a technology and an Id.
            var schedule = scheduleService.GetById(scheduleId, false, false);
            ScheduleTechnologyLabel = schedule.ScheduleTechnology.GetLabel();
            ScheduleTechnologyId = schedule.ScheduleTechnologyId;
            var menu = scheduleMenuService.GetByScheduleTechnology(schedule.ScheduleTechnology.Id.Value);

            Alias = schedule.Alias;
            Description = schedule.Description;
            ScheduleId = schedule.Id.Value;

            // Four CSV technology internal names count as metadata crossing; matching is exact and
            // case-sensitive.
            bool isMetadataCrossing = schedule.ScheduleTechnology.InternalName == "Csv_Metadata" ||
                schedule.ScheduleTechnology.InternalName == "Csv_Association"
                ||
                schedule.ScheduleTechnology.InternalName == "Csv_DataQuality"
                ||
                schedule.ScheduleTechnology.InternalName == "Csv_MetadataTranslations";

            // A menu tied to the technology wins; the CSV fallback applies only when there is
            // none, and otherwise ActiveMenu keeps whatever value it already had.
            if (menu != null)
            {
                ActiveMenu = menu.Menu.InternalName;
            }
            else if (isMetadataCrossing)
            {
                ActiveMenu = "Import_CSVResults";
            }
        }
    }
}
