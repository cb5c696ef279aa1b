/*
 * Pairs an association element's label with its chain of ancestor metadata type labels.
 */
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.BLL.Schedule.Settings
{
    public class ScheduleSettingAssociationDefinitionAncetriesModel
    {
        public string MetadataTypeLabel { get; set; }
        public string  MetadataTypeAncetriesLabel { get; set; }
    }
}
