/*
 * Starts an association-list export. It checks that metadata ids were given and saves a new export
 * record in the Creating state. It then builds the file on a background task while the caller gets
 * the record straight away. The background work moves the record to InProgress, loads the metadata
 * instances, has the association builder turn them into rows and the Excel mapper turn those into
 * a workbook at the destination path, then stores the final state through the base class. The
 * per-export Logger set at the start is used on both threads and is handed to the builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Export.Builder;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Mappers;
using CalreVik.BLL.Services.Export.Result;
using CalreVik.BLL.Services.Search;
using CalreVik.Framework.Export;
using CalreVik.Framework.FileSystem.Excel;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Services.Export
{
    public class ExportAssociationService : ExportServiceBase, IExportAssociationService
    {
        /* Attributes ----------------------------------------------------------------------------------------------- */

        private readonly IAssociationListExportModelBuilder _associationListExportModelBuilder;
        private readonly IMetadataInstanceService _metadataInstanceService;

        private readonly IExportAssociationExcelMapperService _exportAssociationExcelMapperService;

        /* Constructors --------------------------------------------------------------------------------------------- */

        public ExportAssociationService(IExportFileService exportFileService, ILanguageService languageService, IMetadataTypeService metadataTypeService, IValueListChoiceService valueListChoiceService,
            IAssociationListExportModelBuilder associationListExportModelBuilder, IMetadataInstanceService metadataInstanceService,
            IExportAssociationExcelMapperService exportAssociationExcelMapperService)
            : base(exportFileService, languageService, metadataTypeService, valueListChoiceService)
        {
            _associationListExportModelBuilder = associationListExportModelBuilder;
            _metadataInstanceService = metadataInstanceService;

            _exportAssociationExcelMapperService = exportAssociationExcelMapperService;
        }

        /* Methods -------------------------------------------------------------------------------------------------- */

        public ExportResult GetExportForParameter(ExportParameter exportParameter)
        {
            // Must run first: it replaces Logger with a logger named after the destination file,
            // so every later message, including those from the background task, goes to this
            // export's log.
            SetupExportLogger(exportParameter);
            try
            {
                // An empty id list is rejected before any record is saved, so no export row exists
                // for such a request.
                if (exportParameter.MetadataInstanceIds.Any())
                {
                    var result = GenerateNewExportFile(exportParameter);
                    // The background build starts only once the record is saved; if saving failed,
                    // that Error result is returned and nothing else runs.
                    if (result.Result == ExportResultEnum.Success)
                    {
                        GenerateExportAsync(exportParameter, result.Export);
                    }

                    // Returned before the file exists: the caller gets the new record and its id,
                    // and the export's outcome is written later to that record's state.
                    return result;
                }
                else
                {
                    Logger.Error("No metadata to Export");

                    return new ExportResult
                    {
                        Result = ExportResultEnum.Error
                    };
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while association export - Message : " + ex.Message);

                return new ExportResult
                {
                    Result = ExportResultEnum.Error
                };
            }
        }

        private void GenerateExportAsync(ExportParameter exportParameter, ExportFile exportFile)
        {
            // The task is not awaited, so the outcome reaches callers only through the saved
            // record state.
            Task.Run(() =>
            {
                // ChangeStateForExportFile is synchronous; .Result here is the ExportResult
                // status, not a Task result. If the InProgress save fails, no file is built and
                // the record is left as it was.
                if (ChangeStateForExportFile(exportFile, ExportStateEnum.InProgress).Result == ExportResultEnum.Success)
                {
                    var result = GenerateExport(exportParameter);

                    // Turns the build outcome into the record's final state (Success, NoData,
                    // Timeout, otherwise Error) and saves it.
                    ManageResult(result, exportFile);
                }
            });
        }

        private ExportResult GenerateExport(ExportParameter exportParameter)
        {
            try
            {
                var metadataInstances = _metadataInstanceService.GetByIdsFromDataBase(exportParameter.MetadataInstanceIds, true);
                // Only the AssociationList key is handled; any other key ends as Error, which
                // ManageResult stores as the record's Error state.
                if (exportParameter.ExportEntityKey == "AssociationList")
                {
                    _associationListExportModelBuilder.SetupExportLogger(Logger);

                    return GenerateExportForAssociationList(exportParameter, metadataInstances);
                }
                else
                {
                    Logger.Error("Unrecognized export  entity key - Key : " + exportParameter.ExportEntityKey);

                    return new ExportResult
                    {
                        Result = ExportResultEnum.Error
                    };
                }
            }
            catch (Exception ex)
            {
                // Failures while loading or building become an Error result instead of escaping
                // the background task, so the record still reaches a final state.
                Logger.Error("Error occurred while generate association export - Message : " + ex.Message);

                return new ExportResult
                {
                    Result = ExportResultEnum.Error
                };
            }
        }

        private ExportResult GenerateExportForAssociationList(ExportParameter exportParameter, List<MetadataInstance> metadataInstances)
        {
            // Rows are built before the export type is checked; only Excel output is supported
            // below.
            List<AssociationExport> exportContentFileList = _associationListExportModelBuilder.Build(metadataInstances, exportParameter);
            if (exportParameter.ExportType == ExportTypeEnum.Excel)
            {
                // An empty row list gives NoData rather than Error, so no file is written and the
                // record ends in the NoData state.
                if (exportContentFileList.Any())
                {
                    var excelBook = _exportAssociationExcelMapperService.MapToExcelBook(exportContentFileList, exportParameter.ExportTrackingFields, exportParameter.ActiveLanguage);
                    // This is the same destination path whose file name also named the logger and
                    // the saved record.
                    excelBook.PathToWrite = exportParameter.DestinationFilePath;

                    // GenerateFile's own status is passed through, so a failure there becomes the
                    // record's final state.
                    var result = new ExcelFileManager().GenerateFile(excelBook);

                    return new ExportResult
                    {
                        Result = result
                    };
                }
                else
                {
                    Logger.Warn("No associations instances to export");

                    return new ExportResult
                    {
                        Result = ExportResultEnum.NoData
                    };
                }
            }
            else
            {
                Logger.Error("Unrecognized export type - Type : " + exportParameter.ExportType.ToString());

                return new ExportResult
                {
                    Result = ExportResultEnum.Error
                };
            }
        }
    }
}
