/*
 * Shared plumbing for the export services. It creates and saves the ExportFile record that tracks
 * an export, moves it between states, maps a build outcome to a final state, and swaps in a logger
 * named after the export's file. Every save goes through SaveOrUpdateExportFile, which turns
 * failures into an Error result instead of throwing, so callers branch on the returned status.
 * Derived services call SetupExportLogger first, then GenerateNewExportFile, then
 * ChangeStateForExportFile or ManageResult as the build moves on.
 */
using System;
using System.IO;
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Result;
using CalreVik.BLL.Services.Search;
using CalreVik.Framework.Export;
using CalreVik.Framework.FileSystem.Logger.Export;
using CalreVik.Framework.Helpers;
using NLog;

namespace CalreVik.BLL.Services.Export
{
    public class ExportServiceBase
    {
        /* Attributes ----------------------------------------------------------------------------------------------- */

        private readonly IExportFileService _exportFileService;

        private readonly ILanguageService _languageService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IValueListChoiceService _valueListChoiceService;

        /// <summary>
        /// Instance state: it starts as this class's logger and is replaced per export, so later
        /// messages from this instance, background tasks included, use whichever logger was set
        /// last.
        /// </summary>
        protected ILogger Logger = LogManager.GetCurrentClassLogger();

        /* Constructors --------------------------------------------------------------------------------------------- */

        public ExportServiceBase(IExportFileService exportFileService, ILanguageService languageService, IMetadataTypeService metadataTypeService, IValueListChoiceService valueListChoiceService)
        {
            _exportFileService = exportFileService;

            _languageService = languageService;
            _metadataTypeService = metadataTypeService;
            _valueListChoiceService = valueListChoiceService;
        }

        /* Methods -------------------------------------------------------------------------------------------------- */

        public string GetOriginComplementForExportFile(ExportFile exportFile)
        {
            // FilterTypeKey holds the enum name stored by GenerateNewExportFile; Enum.Parse throws
            // if it is null or not a member name.
            var filterMenuElement = Enum.Parse<FilterMenuElementEnum>(exportFile.FilterTypeKey);

            var origin = filterMenuElement.GetDescription() + " : ";
            // Only MetadataType, Technology and Ranking add an entity label, and these need
            // OriginEntityId to have a value; other filters give just the description followed by
            // " : ".
            if (filterMenuElement == FilterMenuElementEnum.MetadataType)
            {
                var metadataType = _metadataTypeService.GetById(exportFile.OriginEntityId.Value, true, false);

                origin += metadataType.GetLabel();
            }
            else if (filterMenuElement == FilterMenuElementEnum.Technology || filterMenuElement == FilterMenuElementEnum.Ranking)
            {
                var choice = _valueListChoiceService.GetById(exportFile.OriginEntityId.Value, true, false);

                origin += choice.GetLabel();
            }

            return origin;
        }

        /* Protected ------------------------------------------------------------------------------------------------ */

        protected void SetupExportLogger(ExportParameter exportParameter)
        {
            // The logger is keyed by the destination file name without its extension, so
            // "exports/list_42.xlsx" gives "list_42".
            var exportLogger = ExportProcessingLogger.Get(Path.GetFileNameWithoutExtension(exportParameter.DestinationFilePath));

            Logger = exportLogger;
        }

        protected void ManageResult(ExportResult result, ExportFile exportFile)
        {
            var newExportState = MappingStateFromResult(result);

            // The save status is ignored here; a failed final save is only logged inside
            // SaveOrUpdateExportFile.
            ChangeStateForExportFile(exportFile, newExportState);
        }

        private ExportStateEnum MappingStateFromResult(ExportResult result)
        {
            if (result.Result == ExportResultEnum.Success)
            {
                return ExportStateEnum.Success;
            }
            else if (result.Result == ExportResultEnum.Timeout)
            {
                return ExportStateEnum.Timeout;
            }
            else if (result.Result == ExportResultEnum.NoData)
            {
                return ExportStateEnum.NoData;
            }
            else
            {
                // Error and any status other than the three above end up as the Error state.
                Logger.Error("Error occurred while the export");

                return ExportStateEnum.Error;
            }
        }

        private ExportResult SaveOrUpdateExportFile(ExportFile exportFile)
        {
            var result = new ExportResult();

            try
            {
                // Thrown inside the try so that the catch below turns a null record into an Error
                // result.
                if (exportFile == null)
                {
                    throw new ArgumentNullException("exportFile");
                }

                // CreationTime is set only on the first save and is in UTC.
                if (exportFile.IsNew == true)
                { // Creation
                    exportFile.CreationTime = DateTime.UtcNow;
                }

                // Set before Save; if Save or the Id read throws, the catch overwrites it with
                // Error.
                result.Result = ExportResultEnum.Success;

                _exportFileService.Save(exportFile);

                // Requires the Id to be set once Save returns; if it is null, Value throws and the
                // result becomes Error.
                result.ExportFileId = exportFile.Id.Value;
                result.Export = exportFile;
            }
            catch (Exception ex)
            {
                result.Result = ExportResultEnum.Error;

                // Null or new records are logged without an id, since they may not have one.
                if (exportFile == null || exportFile.IsNew == true)
                {
                    Logger.Error(ex, "Error occurred while saving the export file");
                }
                else
                {
                    Logger.Error(ex, "Error occurred while saving the export file with id : " + exportFile.Id.ToString());
                }
            }

            return result;
        }

        protected ExportResult GenerateNewExportFile(ExportParameter exportParameter)
        {
            // The record starts in Creating; FilterTypeKey stays null when no filter was given,
            // and Filename keeps only the name part of the destination path.
            ExportFile export = new ExportFile(_languageService)
            {
                ExportType = exportParameter.ExportType,

                ExportContextKey = exportParameter.ExportContextKey,
                ExportEntityKey = exportParameter.ExportEntityKey,

                OriginEntityId = exportParameter.OriginEntityId,
                SearchContent = exportParameter.SearchContent,

                Filename = Path.GetFileName(exportParameter.DestinationFilePath),
                LanguageId = exportParameter.ActiveLanguage.Id,

                CreationUserId = exportParameter.ActingUserId,

                FilterTypeKey = exportParameter.FilterType?.ToString(),

                ExportState = ExportStateEnum.Creating
            };

            // DomainIds are stored only for these two contexts; other exports save the record
            // without them.
            if (export.ExportContextKey == "DashboardStatisticsGrid" || export.ExportContextKey == "AdvancedModuleGrid")
            {
                export.DomainIds = exportParameter.DomainIds;
            }

            return SaveOrUpdateExportFile(export);
        }

        protected ExportResult ChangeStateForExportFile(ExportFile export, ExportStateEnum state)
        {
            // The state is changed on the passed object before saving, so it stays changed in
            // memory even when the save fails.
            export.ExportState = state;

            return SaveOrUpdateExportFile(export);
        }
    }
}
