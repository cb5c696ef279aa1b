#region Using directives

using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Front.BLL.Export;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using System;
using CalreVik.Framework.Extensions;

#endregion

namespace CalreVik.Front.UI.Models.Widgets.MyExports
{
    /// <summary>
    /// Widget my exports model
    /// </summary>
    public class WidgetMyExportPerformedModel
    {
        /// <summary>
        /// Instantiates a new instance of widget my exports model
        /// </summary>
        public WidgetMyExportPerformedModel()
        {
        }

        /// <summary>
        /// Export file id
        /// </summary>
        public long ExportFileId { get; set; }

        /// <summary>
        /// Export file path
        /// </summary>
        public string ExportFilePath { get; set; }

        /// <summary>
        /// Export file format
        /// </summary>
        public string ExportFormat { get; set; }

        /// <summary>
        /// Entity exported label
        /// </summary>
        public string EntityExportedLabel { get; set; }

        /// <summary>
        /// Export from origin widget
        /// </summary>
        public string Complement { get; set; }

        /// <summary>
        /// Export date
        /// </summary>
        public DateTime? ExportDate { get; set; }

        /// <summary>
        /// Export context
        /// </summary>
        public ExportContextEnum Context { get; set; }

        /// <summary>
        /// Export entities
        /// </summary>
        public ExportEntityEnum ExportEntity { get; set; }

        /// <summary>
        /// Formatted export date
        /// </summary>
        public string FormatedExportDate => DataTypeConversionManager.FormatToLightDisplay(ExportDate);

        /// <summary>
        /// Load from export file entity
        /// </summary>
        /// <param name="exportFile">Export file</param>
        /// <param name="uITranslationProvider">UI translation provider</param>
        /// <param name="metadataTypeService">Metadata type service</param>
        /// <param name="metadataInstanceService">Metadata instance service</param>
        /// <param name="tagService">Tag service</param>
        /// <param name="exportFilePathService">Export file path service</param>
        public void Load(ExportFile exportFile, IUITranslationProvider uITranslationProvider, IMetadataTypeService metadataTypeService,
                         IMetadataInstanceService metadataInstanceService, ITagService tagService, IExportFilePathService exportFilePathService)
        {
            // Id.Value throws when the export file has no id, so only persisted export files can
            // be loaded. The creation time is shifted into the user's time zone here, which means
            // ExportDate and FormatedExportDate both show user-local time.
            ExportFileId = exportFile.Id.Value;
            ExportFormat = exportFile.ExportType.ToString();
            ExportDate = DataTypeConversionManager.ConvertToTimeZoneUser(exportFile.CreationTime);

            // Context resolution runs before the path lookup. An unknown entity or context key
            // therefore throws before the file path service is called.
            LoadContextExport(exportFile, uITranslationProvider, metadataTypeService, metadataInstanceService, tagService);

            // The download path is built from the file name and the creating user's id.
            // GetValueOrThrow fails the whole load when the export has no creation user, so a
            // widget entry never carries a path without an owner.
            ExportFilePath = exportFilePathService.GetFilePathFromFilename(exportFile.Filename, exportFile.CreationUserId.GetValueOrThrow("Unable to resolve acting user"));
        }

        /// <summary>
        /// Load context export (entity and context link)
        /// </summary>
        /// <param name="exportFile">Export file</param>
        /// <param name="uITranslationProvider">UI translation provider</param>
        /// <param name="metadataTypeService">Metadata type service</param>
        /// <param name="metadataInstanceService">Metadata instance service</param>
        /// <param name="tagService">Tag service</param>
        private void LoadContextExport(ExportFile exportFile, IUITranslationProvider uITranslationProvider, IMetadataTypeService metadataTypeService,
                                       IMetadataInstanceService metadataInstanceService, ITagService tagService)
        {
            // The entity key must parse into ExportEntityEnum, otherwise the load throws and the
            // export is not shown at all. The label key comes from the lower-cased raw key. For
            // example, a key of "Metadata" looks up "metadataEntitiesExportedLabel". Renaming an
            // enum member therefore also needs a matching translation key.
            if (Enum.TryParse<ExportEntityEnum>(exportFile.ExportEntityKey, out var entity))
            {
                EntityExportedLabel = uITranslationProvider.GetLabel("UIPersonalSpaceUserExport", exportFile.ExportEntityKey.ToLower() + "EntitiesExportedLabel");
                ExportEntity = entity;
            }
            else
                throw new Exception("Unable to define entity exported");

            // The context key follows the same rule: a value outside ExportContextEnum throws
            // instead of falling back to a default context.
            if (Enum.TryParse<ExportContextEnum>(exportFile.ExportContextKey, out var context))
                Context = context;
            else
                throw new Exception("Unable to define context exported");

            // Complement depends on where the export started. Search contexts use the saved search
            // text, entity contexts use the label of the origin entity, and export-file contexts
            // use a fixed translated label. A context without a case here leaves Complement null.
            switch (Context)
            {
                case ExportContextEnum.MyExportedFiles:
                case ExportContextEnum.BasicSearch:
                    Complement = exportFile.SearchContent;
                    break;
                case ExportContextEnum.MetadataInstanceTab:
                case ExportContextEnum.MetadataInstanceLinkedTab:
                case ExportContextEnum.Timeline:
                case ExportContextEnum.MetadataInstanceRoleTab:

                    // OriginEntityId.Value throws when an instance-based context has no origin id.
                    // An origin instance that no longer exists, with GetById returning null,
                    // leaves Complement null instead of failing.
                    var metadataInstance = metadataInstanceService.GetById(exportFile.OriginEntityId.Value);
                    if (metadataInstance != null)
                        Complement = metadataInstance.GetMainLabel();
                    break;
                case ExportContextEnum.MetadataRecords:
                case ExportContextEnum.MetadataTypeManagement:

                    // Type-based contexts resolve the origin as a metadata type. As in the
                    // instance case, a missing type leaves Complement null.
                    var metadataType = metadataTypeService.GetById(exportFile.OriginEntityId.Value);
                    if(metadataType != null)
                        Complement = metadataType.GetLabel();
                    break;
                case ExportContextEnum.Tagging:

                    // The Tagging context treats the origin id as a tag id. A missing tag leaves
                    // Complement null.
                    var tag = tagService.GetById(exportFile.OriginEntityId.Value);
                    if(tag != null)
                        Complement = tag.GetLabel();
                    break;
                case ExportContextEnum.ExportFile:
                    Complement = uITranslationProvider.GetLabel("Widget", "downloadExportLabel");

                    break;
            }
        }
    }

    /// <summary>
    /// Widget my exports model
    /// </summary>
    public class WidgetMyExportsModel
    {
        /// <summary>
        /// List of my exports
        /// </summary>
        public List<WidgetMyExportPerformedModel> MyExports { get; set; }

        /// <summary>
        /// Instantiate a new Widget my exports model
        /// </summary>
        public WidgetMyExportsModel() { MyExports = new List<WidgetMyExportPerformedModel>(); }
    }
}
