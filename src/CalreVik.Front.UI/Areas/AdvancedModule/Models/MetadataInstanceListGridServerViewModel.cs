using System;
using System.Data;
using Autofac;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.UI.Areas.Administration.Models.Workflows;
using System.Web;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Entities.Associations;
using Kendo.Mvc.Extensions;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models;

/// <summary>
/// Class that contains all the values to display the
/// grid in the front office.
/// </summary>
public class MetadataInstanceListGridServerViewModel
{
    #region Fields

    /// <summary>
    /// The logger
    /// </summary>
    private static readonly NLog.ILogger
        Logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// The metadata instance service
    /// </summary>
    private readonly IMetadataInstanceService
        _metadataInstanceService;

    /// <summary>
    /// The workflow engine
    /// </summary>
    private readonly IWorkflowEngine
        _workflowEngine;

    /// <summary>
    /// The value list choice service
    /// </summary>
    private IValueListChoiceService
        _valueListChoiceService;

    /// <summary>
    /// The value list service
    /// </summary>
    private IValueListService
        _valueListService;

    /// <summary>
    /// The domain service
    /// </summary>
    private readonly IDomainService
        _domainService;

    /// <summary>
    /// The user service
    /// </summary>
    private readonly IUserService
        _userService;

    /// <summary>
    /// The uncrossed table reader
    /// </summary>
    private readonly IUncrossedTableDataFormattingService
            _uncrossedTableDataFormattingService;

    #endregion
    /// <summary>
    /// Initializes a new instance of the <see cref="MetadataInstanceListGridServerViewModel"/> class.
    /// </summary>
    public MetadataInstanceListGridServerViewModel()
    {
        // These services are resolved eagerly. The two value-list services are resolved lazily
        // through their properties, because only Ranking and ToolTechnology columns use them.
        _workflowEngine = DependencyLocator.Container.Resolve<IWorkflowEngine>();
        _domainService = DependencyLocator.Container.Resolve<IDomainService>();
        _uncrossedTableDataFormattingService = DependencyLocator.Container.Resolve<IUncrossedTableDataFormattingService>();
        _metadataInstanceService = DependencyLocator.Container.Resolve<IMetadataInstanceService>();
        _userService = DependencyLocator.Container.Resolve<IUserService>();
        // PopulateProperty fills these dictionaries with Add, so an instance holds a single row.
        // Adding a column name that is already present throws ArgumentException.
        FieldValues = new Dictionary<string, string>();
        Icons = new Dictionary<string, string>();
        FieldRights = new Dictionary<string, bool>();
        TrackingValues = new Dictionary<string, string>();
    }

    #region Properties

    /// <summary>
    /// Gets the value list choice service.
    /// </summary>
    /// <value>The value list choice service.</value>
    private IValueListChoiceService ValueListChoiceService => _valueListChoiceService ??= DependencyLocator.Container.Resolve<IValueListChoiceService>();

    /// <summary>
    /// Gets the value list service.
    /// </summary>
    /// <value>The value list service.</value>
    private IValueListService ValueListService => _valueListService ??= DependencyLocator.Container.Resolve<IValueListService>();

    /// <summary>
    /// Gets the id of the instance.
    /// </summary>
    /// <value>The id of the instance.</value>
    public long? Id { get; set; }

    /// <summary>
    /// Gets the type of the metadata.
    /// </summary>
    /// <value>The type of the metadata.</value>
    public long MetadataTypeId { get; set; }

    /// <summary>
    /// Gets the domain id of the metadata
    /// </summary>
    /// <value>The domain id of the metadata</value>
    public long DomainId { get; set; }

    /// <summary>
    /// Gets whether the metadata which is concerned by the row belongs
    /// to a transferable definition type
    /// </summary>
    /// <value>Whether the metadata which is concerned by the row belongs
    /// to a transferable definition type</value>
    public bool IsTransferable { get; set; }

    /// <summary>
    /// Gets whether the metadata which is concerned by the row
    /// is deletable (It is only possible to delete or to undelete a state)
    /// </summary>
    /// <value>Whether the metadata which is concerned by the row is deletable
    /// (It is only possible to delete or to undelete a state)</value>
    public bool IsDeletable { get; set; }


    /// <summary>
    /// Gets the id of the state of the instance.
    /// </summary>
    /// <value>The id of the state of the instance.</value>
    public long? StateId { get; set; }

    /// <summary>
    /// Gets the label of the instance.
    /// </summary>
    /// <value>The state label of the instance.</value>
    public string StateLabel { get; set; }


    /// <summary>
    /// Gets the state color of the instance.
    /// </summary>
    /// <value>The state color of the instance.</value>
    public string StateColor { get; set; }

    /// <summary>
    /// Gets or sets the target operation.
    /// </summary>
    /// <value>The target operation.</value>
    public string TargetOperation { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the workflow must be applied.
    /// </summary>
    /// <value><c>true</c> if the workflow must be applied; otherwise, <c>false</c>.</value>
    public  bool WorkflowMustBeApplied { get; set; }

    /// <summary>
    /// Gets the tracking values of the instance.
    /// </summary>
    /// <value>The tracking values of the instance.</value>
    public Dictionary<string, string> TrackingValues { get; set; }


    /// <summary>
    /// Gets the fields which are in relation with a metadata.
    /// </summary>
    /// <value>The fields which are in relation with a metadata.</value>
    public Dictionary<string, string> FieldValues { get; set; }

    /// <summary>
    /// Gets the Icons for the ranking columns.
    /// </summary>
    /// <value>The Icons for the ranking columns.</value>
    public Dictionary<string, string> Icons { get; set; }

    /// <summary>
    /// Gets the fields rows restrictions informations
    /// </summary>
    /// <value>The restrictions informations of the fields associated
    /// to the row</value>
    public Dictionary<string, bool> FieldRights { get; set; }

    #endregion

    #region Methods

    public void Load(DataRow dataRow, long metadataTypeId, List<Field> richMultilineTextFields)
    {
        // This must be set before the columns are read, because the EventTriggerId_Internal case
        // passes MetadataTypeId to the workflow engine.
        MetadataTypeId = metadataTypeId;
        //Iterate through the column
        var datas = dataRow.Table.Columns;
        foreach (DataColumn dc in datas)
        {
            PopulateProperty(dc, dataRow, richMultilineTextFields);
        }
        // The default-state step runs only after every column has been read, so column order does
        // not matter for it. A row with no trigger gets "Create" in PopulateProperty but, having
        // no state, ends up with a null TargetOperation here.
        if (StateId == null)
        {
            if(WorkflowMustBeApplied)
            {
                // This needs a MetadataId column: when Id is null, Id.Value throws
                // InvalidOperationException. The instance also needs a creation user id, or the
                // next line throws.
                var metadataInstance = _metadataInstanceService.GetById(Id.Value, false);
                var user = _userService.GetById(metadataInstance.CreationUserId.GetValueOrThrow($"Unable to resolve the creation user id"), false);
                // The default transition is applied as the creation user, not the current one. Its
                // resulting state fills all three state properties.
                var StateDefaultTag = _workflowEngine.ApplyDefaultTransitionOnMetadataInstance(metadataInstance, user);
                StateId = StateDefaultTag.Id;
                StateColor = StateDefaultTag.DisplayColor;
                StateLabel = StateDefaultTag.GetLabel();
            }
            else
            {
                TargetOperation = null;
            }
        }
        

    }

    /// <summary>
    /// Populate the property regarding the column received
    /// </summary>
    /// <param name="column">The column.</param>
    /// <param name="dataRow">The data row.</param>
    private void PopulateProperty(DataColumn column, DataRow dataRow, List<Field> richMultilineTextFields)
    {
        try
        {
            // DBNull.ToString() returns an empty string, so a null cell arrives here as "".
            var value = dataRow[column.Ordinal].ToString();
            switch (column.ColumnName)
            {
                case "MetadataId":
                    // long.Parse throws on "" or on non-numeric text. The catch below then records
                    // an empty entry under this column name in FieldValues.
                    Id = long.Parse(value);
                    break;
                case "StateLabel_Internal":
                    StateLabel = value;
                    break;
                case "StateId_Internal":
                    // An empty cell means the row has no state, which makes Load try to apply the
                    // default workflow state.
                    StateId = !string.IsNullOrEmpty(value) ? 
                        (long?)long.Parse(value) : null;
                    break;
                case "StateColor_Internal":
                    StateColor = value;
                    break;
                case "EventTriggerId_Internal":
                    // The raw cell is tested here because a DBNull cell and an empty text cell
                    // both give "" in value.
                    if (dataRow[column.Ordinal].GetType() != typeof(DBNull))
                    {
                        var legalStatusCreationEventTriggerId = long.Parse(value);
                        WorkflowMustBeApplied = _workflowEngine.CheckIfWorkflowMustBeApplied(legalStatusCreationEventTriggerId, MetadataTypeId, TargetWorkflowEnum.MetadataInstance);
                        TargetOperation = _workflowEngine.GetTargetOperationOfEventTrigger(legalStatusCreationEventTriggerId);
                    }
                    else
                    {
                        // WorkflowMustBeApplied stays false in this branch. If the row also has no
                        // state, Load resets this value to null.
                        TargetOperation = "Create";
                    }      
                    break;
                case "DomainId":
                    DomainId = long.Parse(value);
                    // The id is kept for the row and its label is shown as a field value. If
                    // parsing or the lookup fails, the catch stores an empty label.
                    FieldValues.Add(column.ColumnName, _domainService.GetById(DomainId, false).GetLabel());
                    break;
                case "TotalRows_Internal":
                    // This column is skipped so it never appears among the field values.
                    break;
                case "UpdateTime_Internal":
                case "CreationTime_Internal":
                    // Tracking columns go to TrackingValues, not FieldValues. Only the two time
                    // columns are formatted.
                    value = _uncrossedTableDataFormattingService.FormatDateTime(column, dataRow);
                    TrackingValues.Add(column.ColumnName, value);
                    break;
                case "CreationUserFullName_Internal":
                case "UpdateUserFullName_Internal":
                    TrackingValues.Add(column.ColumnName, value);
                    break;
                case "Ranking":
                case "ToolTechnology":
                    // Ranking cells use the "Ranking_Internal" list and ToolTechnology cells use
                    // "Technology_Internal". The text is stored before the icon lookup.
                    var valueListName = column.ColumnName == "Ranking" ? "Ranking_Internal" : "Technology_Internal";

                    FieldValues.Add(column.ColumnName, value);

                    var rankingValueList = ValueListService.GetByName(valueListName);
                    var valueListChoices = ValueListChoiceService.GetAllByValueListId(rankingValueList.Id.Value);
                    // The cell text is matched to a choice label by exact, case-sensitive
                    // equality. When nothing matches, no icon entry is added.
                    var rankingChoice = valueListChoices.FirstOrDefault(g => g.GetLabel() == value);
                    if (rankingChoice != null)
                    {
                        Icons.Add(column.ColumnName, rankingChoice.PicturePath);
                    }
                    break;
                default:
                    // An empty date cell skips formatting and falls through to the else branch,
                    // where it is stored as "".
                    if (!string.IsNullOrEmpty(value) && column.DataType == typeof(DateTime))
                    {
                        value = _uncrossedTableDataFormattingService.FormatDateTime(column, dataRow);
                        FieldValues.Add(column.ColumnName, value);
                    }
                    else
                    {
                        //add a hard transformation to clean rich text multilines balise, only in server side
                        bool isRichTextMultiline = richMultilineTextFields.Any(f => f.InternalName == column.ColumnName);

                        if (isRichTextMultiline)
                        {
                            value = StringHtmlTools.CleanHTMLTags(value);
                        }
                        FieldValues.Add(column.ColumnName, value);
                    }

                    break;
            }
        }
        catch (Exception ex)
        {
            // A failing column is logged and stored as "", so one bad cell does not stop the rest
            // of the row. This also applies to columns that normally never go into FieldValues.
            Logger.Warn(ex, $"The empty value was assigned for the column {column.ColumnName}");
            FieldValues.Add(column.ColumnName, "");
        }
    }

    #endregion
}
