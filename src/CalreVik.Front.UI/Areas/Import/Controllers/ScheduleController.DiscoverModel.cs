/*
 * Turns a connectivity discover response into the tree of selectable elements on the schedule
 * import screen. GenerateModelAfterDiscover first gets the setting values and the agent, from the
 * saved connector when one is selected and otherwise from the posted parameters. It then asks the
 * schedule setting service for the aliases already scheduled with those settings; any element
 * whose matched name, path, uid or composite value is in that list is marked read-only. Next it
 * picks a branch by technology name or category and casts each response element to that
 * technology's element type. Every node passes through AddToDiscoverElementIfNoExist, which merges
 * on Id plus InternalName, so repeated discovers extend existing nodes instead of duplicating
 * them.
 */
using System.ComponentModel.Design;

using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;

using Microsoft.AspNetCore.Mvc;


using CalreVik.Connectivity.Models.Cartography.Elements;
using Quartz;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using System.Data;

using static Quartz.Logging.OperationName;
using Newtonsoft.Json;
using CalreVik.Front.UI.Areas.Common.Models;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.Front.UI.Areas.Import.Controllers;

public partial class ScheduleController : CalreVikControllerBase
{
    #region METHODS -

    /// <summary>
    /// Mutates scheduleImportActionModel.DiscoverElements in place and returns nothing. Name checks
    /// come before category checks, so a technology matched by name never reaches its category
    /// branch. A technology matching no branch gets no nodes beyond the Tableau one. Each typed
    /// foreach below does an explicit cast, so a response element of another type throws
    /// InvalidCastException.
    /// </summary>
    private void GenerateModelAfterDiscover(DiscoverElementsResponse discoverResponse
        , ScheduleImportActionViewModel scheduleImportActionModel
        , ScheduleTechnology scheduleTechnology)
    {
        #region init object

        // Tableau gets a fixed "Datasources" node even when discovery returns nothing. Because of
        // the Id plus label merge, a second call does not duplicate it.
        if (scheduleTechnology.InternalName == "Tableau")
        {
            DiscoverElementsActionViewModel discoverElementsActionViewModel = new DiscoverElementsActionViewModel()
            {
                InternalName = this.UITranslationProvider.GetLabel("SchedulerParameter", "datasourceImportLabel"),
                Id = "Datasources",
                HasChildren = false,
                Expanded = false
            };

            AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, discoverElementsActionViewModel);
        }

        #endregion

        // With an empty response, no settings or alias lookup happens and nothing else is added.
        if (discoverResponse.Elements.Any())
        {
            #region init

            #region retrieve AgentId and settings

            long? agentId;

            Dictionary<long, string> settingsValueBySettingDefinitionIdDictionary;
            // A selected connection wins over the posted parameters. Its settings come through the
            // helper below, which keeps only non-blank values, and each definition must have an Id
            // for the dictionary key.
            if (scheduleImportActionModel.ScheduleConnectionSelected is not null)
            {
                ScheduleConnector scheduleConnector = ScheduleConnectorService.GetById(scheduleImportActionModel
                    .ScheduleConnectionSelected.Value);

                settingsValueBySettingDefinitionIdDictionary = GetsettingsValueBySettingDefinitionIdKeyAndAgentId(
                        scheduleImportActionModel.ScheduleConnectionSelected.Value)
                    .ToDictionary(i => i.SettingDefinition.Id!.Value, i => i.settingValue);

                // The agent then comes from the connector, and ScheduleAgentSelected is ignored.
                agentId = scheduleConnector.AgentId;
            }
            else
            {
                // A repeated definition id makes ToDictionary throw ArgumentException.
                settingsValueBySettingDefinitionIdDictionary = scheduleImportActionModel.Parameter.Settings
                    .ToDictionary(i => i.SettingDefinitionId, i => GetTrimmedSettingValue(i));
                // Here the agent is whatever was picked on the form, possibly null.
                agentId = scheduleImportActionModel.ScheduleAgentSelected;
            }

            #endregion

            #region set  alias list

            // The domain falls back to 0 when the active domain has no Id. ToList materializes the
            // aliases once, so the per-element Contains calls below do not re-run the query.
            List<string> aliasSettingList = ScheduleSettingService.GetAlreadyExistingAliasWithTheSameScheduleSettings(
                    settingsValueBySettingDefinitionIdDictionary
                    , agentId
                    , scheduleImportActionModel!.ScheduleConnectionSelected
                    , scheduleTechnology.Id!.Value
                    , NavigationContextManager.ActiveDomain.Id ?? 0)
                .ToList();

            #endregion

            #endregion

            #region GENERATE

            // Containers form a flat list, and each one is locked when its name is already an
            // alias.
            if (scheduleTechnology.InternalName == "DataLakeGen2")
            {
                foreach (ContainerElement element in discoverResponse.Elements)
                {
                    #region validate

                    bool scheduleAlreadyExisting = aliasSettingList.Contains(element.Name);

                    #endregion

                    #region generate

                    DiscoverElementsActionViewModel discoverElement = new DiscoverElementsActionViewModel()
                    {
                        InternalName = element.Name,
                        Id = element.Uid,
                        ReadOnly = scheduleAlreadyExisting
                    };

                    AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, discoverElement);

                    #endregion
                }
            }
            else if (scheduleTechnology.InternalName == "BigQuery")
            {
                // BigQuery schemas use the same flat, name-matched list.
                foreach (SchemaElement element in discoverResponse.Elements)
                {
                    #region validate

                    bool scheduleAlreadyExisting = aliasSettingList.Contains(element.Name);

                    #endregion

                    #region generate

                    DiscoverElementsActionViewModel discoverElement = new DiscoverElementsActionViewModel()
                    {
                        InternalName = element.Name,
                        Id = element.Uid,
                        ReadOnly = scheduleAlreadyExisting
                    };

                    AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, discoverElement);

                    #endregion
                }
            }
            else if (scheduleTechnology.InternalName == "Databricks")
            {
                // Databricks is delegated with the alias list and the technology name.
                GenerateDiscoverForAllCategory(discoverResponse, scheduleImportActionModel, aliasSettingList,
                    scheduleTechnology.InternalName);
            }
            else if (scheduleTechnology.InternalName == "FlowTable")
            {
                // FlowTable builds two levels: a database node with its tables as children, each
                // level matched against the aliases by its own name.
                foreach (DatabaseElement element in discoverResponse.Elements)
                {
                    #region validate

                    bool scheduleAlreadyExisting = aliasSettingList.Contains(element.Name);

                    #endregion

                    #region generate

                    DiscoverElementsActionViewModel discoverElement = new DiscoverElementsActionViewModel()
                    {
                        InternalName = element.Name,
                        Id = element.Uid,
                        ReadOnly = scheduleAlreadyExisting
                    };

                    // Children are filled before the parent is merged. For example, an existing
                    // "Sales" node with table A plus a new discover of A and B gains only B; A
                    // keeps its earlier ReadOnly flag.
                    foreach (TableElementBase childElement in element.Tables)
                    {
                        #region validate

                        bool childScheduleAlreadyExisting = aliasSettingList.Contains(childElement.Name);

                        #endregion

                        #region generate

                        DiscoverElementsActionViewModel childDiscoverElement = new DiscoverElementsActionViewModel()
                        {
                            InternalName = childElement.Name,
                            Id = childElement.Uid,
                            ReadOnly = childScheduleAlreadyExisting
                        };

                        AddToDiscoverElementIfNoExist(discoverElement.ChildElement, childDiscoverElement);

                        #endregion
                    }

                    AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, discoverElement);

                    #endregion
                }
            }
            else if (scheduleTechnology.CategoryInternalName == "Bdd")
            {
                // Any other database-category technology lists databases only, without tables.
                foreach (DatabaseElement element in discoverResponse.Elements)
                {
                    #region validate

                    bool scheduleAlreadyExisting = aliasSettingList.Contains(element.Name);

                    #endregion

                    #region generate

                    DiscoverElementsActionViewModel discoverElement = new DiscoverElementsActionViewModel()
                    {
                        InternalName = element.Name,
                        Id = element.Uid,
                        ReadOnly = scheduleAlreadyExisting
                    };

                    AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, discoverElement);

                    #endregion
                }
            }
            else if (scheduleTechnology.CategoryInternalName == "DataVisualization")
            {
                // Data visualization is delegated with the technology id and name.
                GenerateDiscoverForDataVisualization(
                    discoverResponse, scheduleImportActionModel
                    , aliasSettingList
                    , scheduleTechnology.Id!.Value, scheduleTechnology.InternalName);
            }
            else if (scheduleTechnology.CategoryInternalName == "Etl")
            {
                // For ETL, each element is a project. The switch decides the label, value and uid,
                // and which of them is checked against the aliases. The calls pass arguments
                // positionally, so the local value lands in the node's InternalName and the local
                // internalName in its Value.
                foreach (ProjectElement element in discoverResponse.Elements)
                {
                    #region declare

                    // These are reset for every project. ODI overwrites them once per treatment.
                    bool scheduleAlreadyExisting = false;
                    string internalName = string.Empty;
                    string value = string.Empty;
                    string uid = string.Empty;

                    #endregion

                    switch (scheduleTechnology.InternalName)
                    {
                        #region talend

                        case "Talend":
                        {
                            #region adjust value

                            // Talend nodes are labelled by project name and keep the folder as
                            // Value. Read-only is decided by folder, so every project in an
                            // already scheduled folder is locked.
                            internalName = element.Folder!;
                            value = element.Name;
                            uid = element.Uid;
                            scheduleAlreadyExisting = aliasSettingList.Contains(element.Folder!);

                            #endregion

                            AddDiscoverElementToModel(scheduleImportActionModel, value, uid,
                                scheduleAlreadyExisting, internalName,
                                element);

                            break;
                        }

                        #endregion

                        #region ODI

                        case "ODI":
                        {
                            #region adjust value

                            // ODI yields one node per treatment, and a project with no treatments
                            // yields none. For example, project "P", folder "F" and treatment "T"
                            // with uids "10" and "20" give label "P\F\T", Id "10|20" and Value
                            // "T", and the node is matched on "10|20". Each treatment node carries
                            // the whole project's parameters.
                            foreach (TreatmentElement odiElementTreatment in element.Treatments)
                            {
                                internalName = odiElementTreatment.Name;
                                string key = element.Name + "\\" + element.Folder + "\\" +
                                             odiElementTreatment.Name;
                                value = element.Uid + "|" + odiElementTreatment.Uid;
                                scheduleAlreadyExisting = aliasSettingList.Contains(value);

                                AddDiscoverElementToModel(scheduleImportActionModel
                                    , key
                                    , value
                                    , scheduleAlreadyExisting
                                    , internalName
                                    , element);
                            }

                            #endregion

                            break;
                        }

                        #endregion

                        #region Stambia

                        case "Stambia":
                        {
                            #region adjust value

                            // The Path setting's value is read through the dictionary indexer. If
                            // it is absent, for instance because a blank connector value was
                            // filtered out, the indexer throws KeyNotFoundException.
                            SettingCategory settingCategory =
                                SettingCategoryService.GetByName("Stambia");
                            ISettingDefinition settingDefinition = SettingDefinitionService
                                .GetByKey("Path", settingCategory!);
                            string path =
                                settingsValueBySettingDefinitionIdDictionary[settingDefinition.Id!.Value];

                            // For example, path "C:\proj", folder "C:\proj\sub" and name "job"
                            // give "sub\job". Replace removes every occurrence of the path plus a
                            // backslash, not only a prefix. A folder equal to the path keeps it in
                            // full: "C:\proj\job".
                            internalName = $"{element.Folder!.Replace($"{path}\\", "")}" +
                                           $"\\{element.Name}";
                            value = internalName;
                            uid = element.Uid;
                            scheduleAlreadyExisting = aliasSettingList.Contains(value);

                            #endregion

                            AddDiscoverElementToModel(scheduleImportActionModel, value, uid,
                                scheduleAlreadyExisting, internalName,
                                element);

                            break;
                        }

                        #endregion

                        #region DBT

                        // DBT, SSIS and the default case all label, value and match by project
                        // name.
                        case "DBT":
                        {
                            #region adjust value

                            internalName = element.Name;
                            value = element.Name;
                            uid = element.Uid;
                            scheduleAlreadyExisting = aliasSettingList.Contains(value!);

                            #endregion

                            AddDiscoverElementToModel(scheduleImportActionModel, value, uid,
                                scheduleAlreadyExisting, internalName,
                                element);

                            break;
                        }

                        #endregion

                        #region SSIS

                        case "SSIS":
                        {
                            #region adjust value

                            internalName = element.Name;
                            value = element.Name!;
                            uid = element.Uid;
                            scheduleAlreadyExisting = aliasSettingList.Contains(value);

                            #endregion

                            AddDiscoverElementToModel(scheduleImportActionModel, value, uid,
                                scheduleAlreadyExisting, internalName,
                                element);

                            break;
                        }

                        #endregion

                        #region SAPDS, GENIO

                        // SAPDS and Genio projects are recognized as already scheduled by Uid
                        // rather than by name, while the label still shows the name.
                        case "SAPDS":
                        case "Genio":
                        {
                            #region adjust value

                            internalName = element.Name;
                            value = element.Name!;
                            uid = element.Uid;
                            scheduleAlreadyExisting = aliasSettingList.Contains(uid);

                            #endregion

                            AddDiscoverElementToModel(scheduleImportActionModel, value, uid,
                                scheduleAlreadyExisting, internalName,
                                element);

                            break;
                        }

                        #endregion

                        #region default

                        default:
                        {
                            #region adjust value

                            internalName = element.Name;
                            value = element.Name!;
                            uid = element.Uid;
                            scheduleAlreadyExisting = aliasSettingList.Contains(value);

                            #endregion

                            AddDiscoverElementToModel(scheduleImportActionModel, value, uid,
                                scheduleAlreadyExisting, internalName,
                                element);

                            break;
                        }

                        #endregion
                    }
                }
            }
            else if (scheduleTechnology.CategoryInternalName == "Csv")
            {
                #region generate

                // CSV is the only branch that passes no alias list, so no read-only marking from
                // aliases happens in this method for it.
                GenerateDiscoverForCsv(discoverResponse, scheduleImportActionModel, scheduleTechnology);

                #endregion
            }

            #endregion
        }
    }

    /// <summary>
    /// Resolves each stored connector setting to its definition and converts the value through
    /// SettingItemModel according to the definition's DataType. Null or whitespace results are
    /// dropped. The query is lazy, so the service lookups run when the caller enumerates it, with
    /// one definition lookup per setting.
    /// </summary>
    private IEnumerable<(ISettingDefinition SettingDefinition, string? settingValue)>
        GetsettingsValueBySettingDefinitionIdKeyAndAgentId(
            long scheduleConnectionSelected)
    {
        ScheduleConnector scheduleConnector =
            ScheduleConnectorService.GetById(scheduleConnectionSelected);

        IEnumerable<ScheduleSetting> listScheduleConnectorSettings =
            ScheduleSettingService.GetByConnector(scheduleConnector.Id!.Value);
        IEnumerable<(ISettingDefinition setting, string? value)> results = listScheduleConnectorSettings
            .Select(s =>
            {
                ISettingDefinition settingDefinition =
                    SettingDefinitionService.GetById(s.SettingDefinitionId!.Value);
                SettingItemModel settingItemModel = new SettingItemModel();
                settingItemModel.Load(s, settingDefinition);
                return (settingDefinition, settingItemModel.GetValue(settingDefinition.DataType)?.ToString());
            })
            .Where(tuple => !string.IsNullOrWhiteSpace(tuple.Item2));

        return results;
    }

    /// <summary>
    /// Nodes merge only when both Id and InternalName match, so the same Id with a different label
    /// becomes a separate node. On a match the incoming node is discarded except for its children.
    /// The existing node's ReadOnly, Value and parameters stay as they were.
    /// </summary>
    private static void AddToDiscoverElementIfNoExist(
        List<DiscoverElementsActionViewModel> discoverElements
        , DiscoverElementsActionViewModel discoverElement)
    {
        DiscoverElementsActionViewModel? existingDiscoverElement =
            discoverElements.FirstOrDefault(d => d.Id == discoverElement.Id && d.InternalName == discoverElement.InternalName);
        if (existingDiscoverElement is null)
        {
            discoverElements.Add(discoverElement);
        }
        else
        {
            CompareAndAdjustDiscoverElement(existingDiscoverElement.ChildElement, discoverElement);
        }
    }

    /// <summary>
    /// Recursively walks the incoming children: unmatched ones are appended as the same objects,
    /// and matched ones descend a level. Nodes present only in the view are never removed.
    /// </summary>
    private static void CompareAndAdjustDiscoverElement(
        List<DiscoverElementsActionViewModel> discoverElementsToView
        , DiscoverElementsActionViewModel discoverElementFromConnectivity)
    {
        foreach (DiscoverElementsActionViewModel child in discoverElementFromConnectivity.ChildElement)
        {
            DiscoverElementsActionViewModel? existingDiscoverElement =
                discoverElementsToView.FirstOrDefault(d => d.Id == child.Id && d.InternalName == child.InternalName);
            if (existingDiscoverElement is null)
            {
                discoverElementsToView.Add(child);
            }
            else
            {
                CompareAndAdjustDiscoverElement(existingDiscoverElement.ChildElement, child);
            }
        }
    }

    /// <summary>
    /// Builds an ETL node with one parameter entry per project parameter, carrying only its name as
    /// Key. If the node merges into an existing one, these parameters are lost.
    /// </summary>
    private static void AddDiscoverElementToModel(
        ScheduleImportActionViewModel scheduleImportActionModel
        , string internalName
        , string uid
        , bool scheduleAlreadyExisting
        , string value
        , ProjectElement projectElement)
    {
        DiscoverElementsActionViewModel discoverElement = new DiscoverElementsActionViewModel()
        {
            InternalName = internalName,
            Id = uid,
            ReadOnly = scheduleAlreadyExisting,
            Value = value
        };

        if (projectElement.Parameters.Any())
        {
            foreach (ParameterElement parameter in projectElement.Parameters)
            {
                DynamicParameterElementViewModel parameterModelElement = new DynamicParameterElementViewModel()
                {
                    Key = parameter.Name
                };
                discoverElement.ParametersElements.Add(parameterModelElement);
            }
        }

        AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, discoverElement);
    }

    #endregion
}
