/*
 * Writes a semicolon-separated CSV of metadata instances for one metadata type. SetContext must be
 * called first: it resets the buffers and loads the metadata type. GenerateFile then writes the
 * header, which fills FieldToExtract with one entry per column and records which column ends a
 * line. It writes one line per instance by walking FieldToExtract, then saves to
 * DestinationFilePath. The parameterless GenerateFile and SuggestFileName from the base class
 * throw NotSupportedException.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Mappers.Enums;
using CalreVik.Framework.FileSystem.FileExport.Result;
using NLog;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using CalreVik.Framework.FileSystem.FileExport.Service;
using CalreVik.Framework.FileSystem.Tools;

namespace CalreVik.BLL.Services.Export.Mappers;

public class ExportMetadataCsvMapperService : CsvExportServiceBase, IExportMetadataCsvMapperService
{
    private readonly IMetadataTypeService _metadataTypeService;
    private readonly IFieldService _fieldService;
    private readonly IFieldCategoryService _fieldCategoryService;

    public ExportParameter Parameter { get; set; }
    /// <summary>
    /// Holds the header and all rows. It is reset only by SetContext, so each GenerateFile call
    /// needs a fresh SetContext first, or output accumulates.
    /// </summary>
    private StringBuilder FileContent { get; set; }
    private Dictionary<string, DataColumn> ColumnIndexes { get; set; }
    /// <summary>
    /// Maps a column key such as "Fields_42" or "Tracking_CreationTime" to a field internal name or
    /// a fixed marker string. Rows use the marker or the trailing id to find each value.
    /// </summary>
    private Dictionary<string, string> FieldToExtract { get; set; }
    /// <summary>
    /// Value of the FieldToExtract entry that ends each line. Row writing compares against it to
    /// decide where the line terminator goes.
    /// </summary>
    private string LastColumnName { get; set; }
    private MetadataType MetadataType { get; set; }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public ExportMetadataCsvMapperService(IMetadataTypeService metadataTypeService, IFieldService fieldService, IFieldCategoryService fieldCategoryService)
    {
        _fieldCategoryService = fieldCategoryService;
        _metadataTypeService = metadataTypeService;
        _fieldService = fieldService;
        FileContent = new StringBuilder();
        FieldToExtract = new Dictionary<string, string>();
        ColumnIndexes = new Dictionary<string, DataColumn>();
    }

    /// <summary>
    /// Starts a new export. It clears content, columns and messages, then fetches the metadata type
    /// that the header and log message need.
    /// </summary>
    public void SetContext(ExportParameter parameter, long metadataTypeId)
    {
        FileContent = new StringBuilder();
        FieldToExtract = new Dictionary<string, string>();
        ColumnIndexes = new Dictionary<string, DataColumn>();
        MessageList.Clear();

        Parameter = parameter;
        MetadataType = _metadataTypeService.GetById(metadataTypeId);
    }

    /// <summary>
    /// Builds the header and rows into FileContent, then saves it to the path from Parameter.
    /// </summary>
    public void GenerateFile(List<MetadataExport> metadataExports)
    {
        MessageList.Clear();
        Logger.Info($"Exporting metadata list for {MetadataType.GetLabel()}");
        StringBuilder content = this.GenerateFileContent(metadataExports);
        SaveFile(content, Parameter.DestinationFilePath);
    }

    /// <summary>
    /// Header columns are the type's fields that appear in any export, then an optional workflow
    /// column, then optional tracking columns.
    /// </summary>
    private List<string> GenerateFileHeader(List<MetadataExport> metadataExports)
    {
        List<string> alignments = [];
        // Field ids keep the order in which they first appear across exports. For example, exports
        // with fields [5, 3] and [3, 7] give [5, 3, 7].
        List<long> allFieldIdsToExport = metadataExports.SelectMany(me => me.FieldsAndFieldValues.Select(ffv => ffv.FieldId)).Distinct().ToList();

        // Fields not defined on the metadata type are dropped. The rest follow the
        // first-appearance order above.
        List<Field> fields = _fieldService.GetAllForMetadataType(MetadataType).Where(f => allFieldIdsToExport.Contains(f.Id.Value))
            .OrderBy(fv => allFieldIdsToExport.IndexOf(fv.Id.Value)).ToList();

        for (int fieldIndex = 0; fieldIndex < fields.Count; fieldIndex++)
        {
            Field field = fields[fieldIndex];
            string key = $"{ColumnGroupEnum.Fields}_{field.Id}";
            if (!FieldToExtract.ContainsKey(key))
            {
                FieldToExtract[key] = field.InternalName;
            }

            // A field column ends the line only when neither workflow nor tracking columns come
            // after it.
            bool isLastColumn = !Parameter.ExportTrackingFields && !Parameter.ExportWorkflowState && fieldIndex == fields.Count - 1;
            if (isLastColumn)
            {
                LastColumnName = field.InternalName;
            }

            // A field without a label gets an empty header cell.
            FileContent.AppendValue(field.GetLabel() ?? "", ";", isLastColumn);
        }

        if (Parameter.ExportWorkflowState)
        {
            GenerateWorkflowColumn();
        }
        if (Parameter.ExportTrackingFields)
        {
            GenerateTrackingColumns();
        }

        return alignments;
    }

    private void GenerateWorkflowColumn()
    {
        string key = $"{ColumnGroupEnum.Workflow}_{SpecificColumnEnum.WorkflowState}";
        if (!FieldToExtract.ContainsKey(key))
        {
            FieldToExtract[key] = "StateLabel_Internal";
        }

        // The workflow column ends the line only when no tracking columns follow.
        bool isLastColumn = !Parameter.ExportTrackingFields;
        FileContent.AppendValue("StateLabel_Internal", ";", isLastColumn);
        if (isLastColumn)
        {
            LastColumnName = "StateLabel_Internal";
        }
    }

    /// <summary>
    /// Adds the four tracking columns in a fixed order: creation user, creation time, update user,
    /// update time. The update time always ends the line.
    /// </summary>
    private void GenerateTrackingColumns()
    {
        string key = $"{ColumnGroupEnum.Tracking}_{SpecificColumnEnum.CreationUser}";
        if (!FieldToExtract.ContainsKey(key))
        {
            FieldToExtract[key] = "CreationUserFullName_Internal";
        }
        FileContent.AppendValue("CreationUserFullName_Internal", ";");

        key = $"{ColumnGroupEnum.Tracking}_{SpecificColumnEnum.CreationTime}";
        if (!FieldToExtract.ContainsKey(key))
        {
            FieldToExtract[key] = "CreationTime_Internal";
        }
        FileContent.AppendValue("CreationTime_Internal", ";");

        key = $"{ColumnGroupEnum.Tracking}_{SpecificColumnEnum.UpdateUser}";
        if (!FieldToExtract.ContainsKey(key))
        {
            FieldToExtract[key] = "UpdateUserFullName_Internal";
        }
        FileContent.AppendValue("UpdateUserFullName_Internal", ";");

        key = $"{ColumnGroupEnum.Tracking}_{SpecificColumnEnum.UpdateTime}";

        if (!FieldToExtract.ContainsKey(key))
        {
            FieldToExtract[key] = "UpdateTime_Internal";
        }
        FileContent.AppendValue("UpdateTime_Internal", ";", true);
        LastColumnName = "UpdateTime_Internal";
    }


    /// <summary>
    /// Writes the header, then one line per export. Each line takes its cells from FieldToExtract,
    /// which the header filled in column order.
    /// </summary>
    private StringBuilder GenerateFileContent(List<MetadataExport> metadataExportList)
    {
        CsvTools csvTools = new CsvTools();
        this.GenerateFileHeader(metadataExportList);
        foreach (MetadataExport metadataExport in metadataExportList)
        {
            csvTools.NewLine(FileContent);
            foreach (var fieldToExtract in FieldToExtract)
            {
                string columnCategory = fieldToExtract.Value;
                string value = "";
                // The marker strings select workflow and tracking values. Any other value is a
                // field internal name, handled by the default case.
                switch (columnCategory)
                {
                    case "StateLabel_Internal":
                        value = metadataExport.StateLabel;
                        break;
                    case "CreationUserFullName_Internal":
                        value = metadataExport.CreationUserName;
                        break;
                    case "CreationTime_Internal":
                        value = metadataExport.CreationTime.ToString()!;
                        break;
                    case "UpdateUserFullName_Internal":
                        value = metadataExport.UpdateUserName;
                        break;
                    case "UpdateTime_Internal":
                        value = metadataExport.UpdateTime.ToString()!;
                        break;
                    default:
                        // The field id is the text after the last underscore of the key. For
                        // example, "Fields_42" gives 42. An instance without that field gets an
                        // empty cell.
                        long fieldId = long.Parse(fieldToExtract.Key.Split("_").Last());
                        FieldAndFieldValueExport? fieldAndFieldValueExport = metadataExport.FieldsAndFieldValues.FirstOrDefault(fv => fv.FieldId == fieldId);
                        value = fieldAndFieldValueExport?.FieldValue ?? "";
                        break;
                }
                bool isLastColumn = fieldToExtract.Value == LastColumnName;
                // A null value, for example a missing state label or user name, is written as an
                // empty cell.
                FileContent.AppendValue(value ?? "", ";", isLastColumn);
            }
        }

        return FileContent;
    }

    /// <summary>
    /// This mapper only works through SetContext and GenerateFile(List), so the base-class entry
    /// points are unsupported.
    /// </summary>
    protected override string SuggestFileName()
    {
        throw new System.NotSupportedException();
    }

    public override IGenerateFileResult GenerateFile()
    {
        throw new System.NotSupportedException();
    }
}
