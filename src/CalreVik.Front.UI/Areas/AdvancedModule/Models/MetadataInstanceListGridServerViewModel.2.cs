/*
 * Builds one server-side grid row from a DataRow of a metadata list query. Load walks every column
 * and PopulateProperty routes each one. Known internal columns fill the id, state, workflow,
 * domain and tracking members, TotalRows_Internal is dropped, and any other column goes into
 * FieldValues keyed by column name, with DateTime columns formatted. After all columns are read, a
 * row with no state whose event trigger requires a workflow gets the default transition applied,
 * and the new state is copied in. Services come from the global container in the constructor, and
 * the three dictionaries start empty.
 */
namespace CalreVik.Front.UI.Areas.AdvancedModule.Models
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Autofac;
    using Framework.Cache;
    using Framework.DependencyInjection;
    using Framework.Extensions;
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.BLL.Core.Entities.Workflows;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
    using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
    using CalreVik.Contracts.Constants.Meta;
    using CalreVik.Contracts.Constants.Workflows;
    using Microsoft.AspNetCore.Mvc;
    using Front.BLL.MetaDataGridClientQuery;
    using CalreVik.BLL.Core.Entities.Domains;
    using CalreVik.BLL.Core.Entities.Users;
    using CalreVik.BLL.Core.Services.Abstractions.Trackings;
    using CalreVik.Front.UI.Areas.Administration.Controllers;
    using CalreVik.Framework.Contracts;
    using NLog;

    public class MetadataInstanceListGridServerViewModel
    {
        private readonly IMetadataInstanceService _metadataInstanceService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IDomainService _domainService;
        private readonly IUserService _userService;
        private readonly IUncrossedTableDataFormattingService _uncrossedTableDataFormattingService;

        public MetadataInstanceListGridServerViewModel()
        {
            this._workflowEngine = DependencyLocator.Container.Resolve<IWorkflowEngine>();
            this._domainService = DependencyLocator.Container.Resolve<IDomainService>();
            this._uncrossedTableDataFormattingService = DependencyLocator.Container.Resolve<IUncrossedTableDataFormattingService>();
            this._metadataInstanceService = DependencyLocator.Container.Resolve<IMetadataInstanceService>();
            this._userService = DependencyLocator.Container.Resolve<IUserService>();
            FieldValues = new Dictionary<string, string>();
            FieldRights = new Dictionary<string, bool>();
            TrackingValues = new Dictionary<string, string>();
        }

        public long? Id { get; set; }

        public long MetadataTypeId { get; set; }

        public long DomainId { get; set; }

        public long? StateId { get; set; }

        public string StateLabel { get; set; }

        public string StateColor { get; set; }

        public string TargetOperation { get; set; }

        public bool WorkflowMustBeApplied { get; set; }

        public Dictionary<string, string> TrackingValues { get; set; }

        public Dictionary<string, string> FieldValues { get; set; }

        public Dictionary<string, bool> FieldRights { get; set; }

        public void Load(DataRow dataRow, long metadataTypeId)
        {
            // MetadataTypeId must be set before the column loop because the
            // EventTriggerId_Internal column passes it to the workflow engine.
            MetadataTypeId = metadataTypeId;
            var dataColumnCollection = dataRow.Table.Columns;
            foreach (DataColumn column in dataColumnCollection)
            {
                PopulateProperty(column, dataRow);
            }

            // This check runs after the loop, so StateId and WorkflowMustBeApplied reflect every
            // column regardless of column order.
            if (StateId == null)
            {
                if (WorkflowMustBeApplied)
                {
                    // Id must have come from a MetadataId column, otherwise Id!.Value throws
                    // InvalidOperationException. The instance is loaded by id so the workflow
                    // engine can act on it together with its creation user.
                    var metadataInstanceDto = this._metadataInstanceService.GetById(Id!.Value, false);
                    var creationUser = _userService.GetById(metadataInstanceDto.CreationUserId.GetValueOrThrow("Unable to resolve the creation user id"), false);
                    var state = this._workflowEngine.ApplyDefaultTransitionOnMetadataInstance(metadataInstanceDto, creationUser);
                    StateId = state.Id;
                    StateColor = state.DisplayColor;
                    StateLabel = state.GetLabel();
                }
                else
                {
                    // When no state exists and no workflow applies, TargetOperation is cleared,
                    // including a "Create" set earlier for a null event trigger.
                    TargetOperation = null;
                }
                
            }
        }

        private void PopulateProperty(DataColumn column, DataRow dataRow)
        {
            try
            {
                // DBNull.ToString() returns an empty string, so database nulls arrive here as "".
                string value = dataRow[column.Ordinal].ToString();
                switch (column.ColumnName)
                {
                    case "MetadataId":
                        Id = long.Parse(value);
                        break;
                    case "StateLabel_Internal":
                        StateLabel = value;
                        break;
                    case "StateId_Internal":
                        // An empty string, such as one from a database null, gives a null StateId,
                        // which lets Load decide about the default transition; "42" gives 42.
                        StateId = string.IsNullOrEmpty(value) ? null : long.Parse(value);
                        break;
                    case "StateColor_Internal":
                        StateColor = value;
                        break;
                    case "EventTriggerId_Internal":
                        // Tests the raw cell rather than the string. A null trigger therefore
                        // leaves WorkflowMustBeApplied false and sets the operation to "Create".
                        if (dataRow[column.Ordinal].GetType() != typeof(DBNull))
                        {
                            var eventTriggerId = long.Parse(value);
                            this.WorkflowMustBeApplied = _workflowEngine.CheckIfWorkflowMustBeApplied(eventTriggerId, MetadataTypeId, TargetWorkflowEnum.SelfMatadata);
                            this.TargetOperation = this._workflowEngine.GetTargetOperationOfEventTrigger(eventTriggerId);
                        }
                        else
                        {
                            this.TargetOperation = "Create";
                        }
                        break;
                    case "UpdateTime_Internal":
                    case "CreationTime_Internal":
                        // Creation and update times go to TrackingValues rather than FieldValues,
                        // and the service formats them from the column and row.
                        value = this._uncrossedTableDataFormattingService.FormatDateTime(column, dataRow);
                        this.TrackingValues.Add(column.ColumnName, value);
                        break;
                    case "CreationUserFullName_Internal":
                    case "UpdateUserFullName_Internal":
                        this.TrackingValues.Add(column.ColumnName, value);
                        break;
                    case "DomainId":
                        DomainId = long.Parse(value);
                        // FieldValues receives the domain label rather than the id; the numeric id
                        // is kept in DomainId.
                        var domain = this._domainService.GetById(DomainId);
                        FieldValues.Add(column.ColumnName, domain.GetLabel());
                        break;
                    // Skipped so this column never appears in FieldValues or TrackingValues.
                    case "TotalRows_Internal":
                        break;
                    default:
                        // special format for date time fields
                        if (!string.IsNullOrEmpty(value) && column.DataType == typeof(DateTime))
                        {
                            value = this._uncrossedTableDataFormattingService.FormatDateTime(column, dataRow);
                            FieldValues.Add(column.ColumnName, value);
                        }
                        else
                        {
                            FieldValues.Add(column.ColumnName, value);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a parse error on MetadataId, DomainId or the event trigger,
                // stores an empty string in FieldValues under that column name. This happens even
                // for columns that normally fill other members.
                Logger.Warn(e, "The empty value was assigned for the column " + column.ColumnName);
                FieldValues.Add(column.ColumnName, "");
            }
        }
    }
}
