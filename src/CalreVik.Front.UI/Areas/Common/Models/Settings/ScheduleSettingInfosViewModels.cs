/*
 * Three plain data holders for schedule settings: two carry pairs of labels for metadata-type
 * associations, and one pairs a label with an integer column index. None of them has behavior or
 * validation.
 */
namespace CalreVik.Front.UI.Areas.Common.Models.Settings
{
    public class ScheduleSettingAssociationDefinitionAncetriesModel
    {
        public string MetadataTypeLabel { get; set; }

        public string MetadataTypeAncetriesLabel { get; set; }


    }

    public class ScheduleSettingMappingColumnModels
    {
        public string Label { get; set; }

        public int ColumnIndex { get; set; }

    }

    public class ScheduleSettingsAssociationElementDefinitionsModel
    {
        public string MetadataTypeLabel { get; set; }
        public string LinkTerminaisonLabel { get; set; }

    }
}
