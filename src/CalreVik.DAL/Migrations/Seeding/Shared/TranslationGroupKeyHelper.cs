/*
 * Maps a seeded entity record to two strings: the key of the translation group that holds its
 * translations, and an item type name. The one method switches on the record's runtime type.
 * TranslationSeedingOperations.CreateTranslationForEntity uses the group key to find or create the
 * translation group, and uses the item type only inside the descriptions it writes. A record of
 * any type not listed makes the method throw, so a new seeded entity type needs its own arm before
 * its translations can be seeded.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    /// <summary>
    /// Has no access modifier, so as a top-level class it is internal to this assembly; it holds no
    /// state and exposes a single static method.
    /// </summary>
    class TranslationGroupKeyHelper
    {
        /// <summary>
        /// Returns (groupName, itemType) for the record. Later lookups match on the group key, so
        /// editing an existing string makes seeding create a fresh group instead of finding the
        /// translations already stored under the old key. Example: a MenusRecord yields
        /// ("Entities.Menu", "Menu"), which becomes group "Entities.Menu" described as
        /// "Translations for Menu".
        /// </summary>
        public static (string groupName, string itemType) GetEntityGroupAndName(IKeyedEntity record)
        {
            // Type patterns are tried top to bottom and the first match wins. The names do not
            // follow one pattern: ValueListChoicesRecord maps to
            // "Entities.EntitiesValueListChoices" and ActionsRecord to "Entities.WorkflowActions",
            // so each pair must be kept as written. The TranslationTypesRecord arm gives
            // "Entities.TranslationTypes", the same key CreateTranslationForType hardcodes, so
            // both paths share one group. Any other type reaches the discard arm and throws
            // NotImplementedException naming the type.
            return record switch
            {
                Model.ApplicationFeaturesRecord => ("Entities.ApplicationFeatures", "ApplicationFeature"),
                Model.ApplicationFeatureCategoriesRecord => ("Entities.ApplicationFeaturesCategories", "ApplicationFeatureCategories"),
                Model.UserGroupsRecord => ("Entities.UserGroups", "UserGroups"),
                Model.DomainsRecord => ("Entities.Domains", "Domains"),
                Model.LanguagesRecord => ("Entities.Languages", "Languages"),
                Model.MenusRecord => ("Entities.Menu", "Menu"),
                Model.RolesRecord => ("Entities.Roles", "Roles"),
                Model.DomainGroupsRecord => ("Entities.DomainGroups", "DomainGroups"),
                Model.TranslationTypesRecord => ("Entities.TranslationTypes", "TranslationTypes"),
                Model.MetadataFamiliesRecord => ("Entities.MetadataFamilies", "MetadataFamilies"),
                Model.MetadataCategoriesRecord => ("Entities.MetadataCategories", "MetadataCategories"),
                Model.MetadataTypesRecord => ("Entities.MetadataTypes", "MetadataTypes"),
                Model.FieldCategoriesRecord => ("Entities.FieldCategories", "FieldCategories"),
                Model.FieldsRecord => ("Entities.Fields", "Fields"),
                Model.SettingUsagesRecord => ("Entities.SettingUsages", "SettingUsages"),
                Model.SettingCategoriesRecord => ("Entities.SettingCategories", "SettingCategories"),
                Model.SettingDefinitionsRecord => ("Entities.SettingDefinitions", "SettingDefinitions"),
                Model.AssociationLinkTypesRecord => ("Entities.AssociationLinkTypes", "AssociationLinkTypes"),
                Model.AssociationLinkTerminationsRecord => ("Entities.AssociationLinkTerminations", "AssociationLinkTerminations"),
                Model.AssociationDefinitionsRecord => ("Entities.AssociationDefinitions", "AssociationDefinitions"),
                Model.AssociationElementDefinitionsRecord => ("Entities.AssociationElementDefinitions", "AssociationElementDefinitions"),
                Model.MetadataCreationOriginsRecord => ("Entities.MetadataCreationOrigins", "MetadataCreationOrigins"),
                Model.ActionsRecord => ("Entities.WorkflowActions", "WorkflowActions"),
                Model.EventTriggersRecord => ("Entities.WorkflowEventTriggers", "WorkflowEventTriggers"),
                Model.MetadataVisibilityOptionsRecord => ("Entities.WorkflowMetadataVisibilityOptions", "WorkflowMetadataVisibilityOptions"),
                Model.MetadataOperationsRecord => ("Entities.WorkflowMetadataOperations", "WorkflowMetadataOperations"),
                Model.ActionCategoriesRecord => ("Entities.WorkflowActionCategories", "WorkflowActionCategories"),
                Model.WorkflowsRecord => ("Entities.Workflow", "Workflow"),
                Model.DataTypesRecord => ("Entities.DataTypes", "DataTypes"),
                Model.ValueListsRecord => ("Entities.ValueLists", "ValueLists"),
                Model.ValueListChoicesRecord => ("Entities.EntitiesValueListChoices", "ValueListChoices"),
                Model.FieldTagsDefinitionsRecord => ("Entities.FieldTagsDefinition", "FieldTagsDefinitions"),
                Model.ScheduleTechnologiesRecord => ("Entities.ScheduleTechnologies", "ScheduleTechnologiesDefinitions"),
                Model.ScheduleFrequenciesRecord => ("Entities.ScheduleFrequencies", "ScheduleFrequenciesDefinitions"),
                Model.ScheduleExecutionStatusesRecord => ("Entities.EntitiesScheduleExecutionStatus", "EntitiesScheduleExecutionStatus"),
                Model.ScheduleExecutionResultStatusesRecord => ("Entities.EntitiesScheduleExecutionResultStatus", "EntitiesScheduleExecutionResultStatus"),
                Model.ScheduleExecutionResultMessagesRecord => ("Entities.EntitiesScheduleExecutionResultMessage", "EntitiesScheduleExecutionResultMessage"),
                Model.LicenceModulesRecord => ("Entities.LicenceModules", "EntitiesLicenceModules"),
                Model.HelpRecord => ("Entities.Help", "Help"),
                Model.TagCategoriesRecord => ("Entities.TagCategory", "TagCategory"),
                Model.TagsRecord => ("Entities.Tag", "Tag"),
                Model.TaskStatesRecord => ("Entities.TaskState", "TaskStates"),
                Model.StartPagesRecord => ("Entities.StartPages", "StartPages"),
                Model.WeightsRecord => ("Entities.Weights", "Weights"),
                Model.SynonymsRecord => ("Entities.Synonyms", "Synonyms"),
                Model.DeleteTypesRecord => ("Entities.DeleteTypes", "DeleteTypes"),
                _ => throw new NotImplementedException("Unable to resolve translation type for entity " + record.GetType().Name),
            };
            
        }
    }
}
