/*
 * Labels of one association element: its metadata type and link termination.
 */
namespace CalreVik.Front.BLL.Schedule.Settings
{
    public class ScheduleSettingsAssociationElementDefinitionsModel
    {
        public string MetadataTypeLabel { get; set; }
        public string  LinkTerminaisonLabel { get; set; }
    }
}
