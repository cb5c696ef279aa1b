/*
 * Runs metadata exports in two shapes: a metadata list written as Excel or CSV, or an Ossie
 * semantic-layer model written as YAML. A call checks the ids, saves a new export record in the
 * Creating state, then builds the file either on a background task (IsAsyncExport) or inline
 * before returning. The build loads the instances, can reorder them to match the requested id
 * order, picks a builder by ExportEntityKey and a mapper by ExportType, and records the final
 * state through the base class. Each builder receives the per-export Logger before it runs, and
 * the CSV mapper is given its context before it writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Export.Builder;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Entities.Yaml;
using CalreVik.BLL.Services.Export.Mappers;
using CalreVik.BLL.Services.Export.Mappers.Yaml;
using CalreVik.BLL.Services.Export.Result;
using CalreVik.Framework.Export;
using CalreVik.Framework.FileSystem.Excel;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Services.Export
{
    public class ExportMetadataService : ExportServiceBase, IExportMetadataService
    {
        /* Attributes ----------------------------------------------------------------------------------------------- */

        private readonly IMetadataInstanceService _metadataInstanceService;

        /// <summary>
        /// One mapper per output format: Excel and CSV for metadata lists, YAML for the Ossie
        /// model.
        /// </summary>
        private readonly IExportMetadataExcelMapperService _exportMetadataExcelMapperService;
        private readonly IExportMetadataCsvMapperService _exportMetadataCsvMapperService;
        private readonly IExportMetadataYamlMapperService _exportMetadataYamlMapperService;

        /// <summary>
        /// Builders turn loaded instances into export models; ExportEntityKey decides which one
        /// runs.
        /// </summary>
        private readonly IMetadataListExportModelBuilder _metadataListExportModelBuilder;
        private readonly IOssieExportModelBuilder _ossieExportModelBuilder;

        /* Constructors --------------------------------------------------------------------------------------------- */

        public ExportMetadataService(IMetadataInstanceService metadataInstanceService, IExportMetadataExcelMapperService exportMetadataExcelMapperService,
            IExportMetadataCsvMapperService exportMetadataCsvMapperService, IExportMetadataYamlMapperService exportMetadataYamlMapperService, IMetadataListExportModelBuilder metadataListExportModelBuilder, IOssieExportModelBuilder ossieExportModelBuilder,
            IExportFileService exportFileService, ILanguageService languageService, IMetadataTypeService metadataTypeService, IValueListChoiceService valueListChoiceService)
            : base(exportFileService, languageService, metadataTypeService, valueListChoiceService)
        {
            _metadataInstanceService = metadataInstanceService;

            _exportMetadataExcelMapperService = exportMetadataExcelMapperService;
            _exportMetadataCsvMapperService = exportMetadataCsvMapperService;
            _exportMetadataYamlMapperService = exportMetadataYamlMapperService;

            _metadataListExportModelBuilder = metadataListExportModelBuilder;
            _ossieExportModelBuilder = ossieExportModelBuilder;
        }

        /* Methods -------------------------------------------------------------------------------------------------- */

        public ExportResult GetExportForParameter(ExportParameter exportParameter)
        {
            // Must run before anything logs: Logger is replaced with a logger named after the
            // destination file.
            SetupExportLogger(exportParameter);
            try
            {
                // An empty id list is rejected before any record is saved.
                if (exportParameter.MetadataInstanceIds.Any())
                {
                    var result = GenerateNewExportFile(exportParameter);

                    if (result.Result == ExportResultEnum.Success)
                    {
                        // Decides whether the caller waits for the file or only for the saved
                        // record.
                        if (exportParameter.IsAsyncExport)
                        {
                            GenerateExportAsync(exportParameter, result.Export);
                        }
                        else
                        {
                            // Inline path: the file is built on this thread and the record's final
                            // state is saved before returning.
                            var actionResult = GenerateExport(exportParameter);
                            ManageResult(actionResult, result.Export);

                            // Carries the build status and the record id; Export is not set on
                            // this result, unlike the async path, which returns the saved record.
                            return new ExportResult
                            {
                                Result = actionResult.Result,
                                ExportFileId = result.ExportFileId
                            };
                        }
                    }

                    // Reached on the async path or when saving the record failed; on the async
                    // path the status is the record-save Success, not the export outcome.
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
                Logger.Error("Error occurred while metadata export - Message : " + ex.Message);

                return new ExportResult
                {
                    Result = ExportResultEnum.Error
                };
            }
        }

        private void GenerateExportAsync(ExportParameter exportParameter, ExportFile exportFile)
        {
            Task.Run(() =>
            {
                // .Result reads the synchronous ExportResult status; if the InProgress save fails,
                // no file is built.
                if (ChangeStateForExportFile(exportFile, ExportStateEnum.InProgress).Result == ExportResultEnum.Success)
                {
                    var result = GenerateExport(exportParameter);

                    ManageResult(result, exportFile);
                }
            });
        }

        private ExportResult GenerateExport(ExportParameter exportParameter)
        {
            try
            {
                var metadataInstances = _metadataInstanceService.GetByIdsFromDataBase(exportParameter.MetadataInstanceIds, true);

                // Puts instances in the order of MetadataInstanceIds: ids [7, 3, 5] give instances
                // 7, 3, 5 whatever order the database returned them in. IndexOf is a linear search
                // per instance, and an instance whose id is absent from the list gets -1 and sorts
                // first.
                if (exportParameter.ApplySort)
                {
                    metadataInstances = metadataInstances.OrderBy(m => exportParameter.MetadataInstanceIds.IndexOf(m.Id.Value)).ToList();
                }

                // ExportEntityKey picks the model (MetadataList or OssieModel); any other key is
                // an Error.
                if (exportParameter.ExportEntityKey == "MetadataList")
                {
                    // The builder receives Logger so its messages land in this export's log.
                    _metadataListExportModelBuilder.SetupExportLogger(Logger);

                    return GenerateExportForMetadataList(exportParameter, metadataInstances);
                }
                else if (exportParameter.ExportEntityKey == "OssieModel")
                {
                    _ossieExportModelBuilder.SetupExportLogger(Logger);

                    return GenerateOssieExport(exportParameter, metadataInstances);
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
                // Exceptions from loading, building or writing any format become an Error result.
                Logger.Error("Error occurred while generate metadata export - Message : " + ex.Message);

                return new ExportResult
                {
                    Result = ExportResultEnum.Error
                };
            }
        }

        private ExportResult GenerateOssieExport(ExportParameter exportParameter, List<MetadataInstance> metadataInstances)
        {
            // The Ossie model is supported only as YAML.
            if (exportParameter.ExportType == ExportTypeEnum.Yaml)
            {
                // Only the first loaded instance is modelled and the rest are ignored; First
                // throws on an empty list, and the catch in GenerateExport turns that into Error.
                OssieSemanticLayer ossieSemanticLayerModel = _ossieExportModelBuilder.Build(metadataInstances.First(), exportParameter);
                string outputContent = _exportMetadataYamlMapperService.MapToYamlContent(ossieSemanticLayerModel);

                // Writes the whole text at once, replacing any file already at the destination
                // path; a write failure throws and is caught in GenerateExport.
                File.WriteAllText(exportParameter.DestinationFilePath, outputContent, Encoding.UTF8);

                return new ExportResult
                {
                    Result = ExportResultEnum.Success
                };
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

        private ExportResult GenerateExportForMetadataList(ExportParameter exportParameter, List<MetadataInstance> metadataInstances)
        {
            var metadataExports = _metadataListExportModelBuilder.Build(metadataInstances, exportParameter);

            // The Excel path has no empty check and also passes the workflow-state option to the
            // mapper.
            if (exportParameter.ExportType == ExportTypeEnum.Excel)
            {
                var excelBook = _exportMetadataExcelMapperService.MapToExcelBook(metadataExports, exportParameter.ExportWorkflowState, exportParameter.ExportTrackingFields, exportParameter.ActiveLanguage);
                excelBook.PathToWrite = exportParameter.DestinationFilePath;

                var result = new ExcelFileManager().GenerateFile(excelBook);

                return new ExportResult
                {
                    Result = result
                };
            }
            else if (exportParameter.ExportType == ExportTypeEnum.Csv)
            {
                // CSV needs exactly one distinct metadata type, since SetContext takes a single
                // type id. Exports typed 4, 4, 9 give [4, 9], which is an Error; an empty export
                // list gives [], which is also an Error.
                var metadataTypeIds = metadataExports.Select(m => m.MetadataTypeId).Distinct().ToList();
                if (!metadataTypeIds.Any())
                {
                    Logger.Error("No metadataType found");

                    return new ExportResult
                    {
                        Result = ExportResultEnum.Error
                    };
                }
                else if (metadataTypeIds.Count > 1)
                {
                    Logger.Error("Only one metadata type can be exported on csv");

                    return new ExportResult
                    {
                        Result = ExportResultEnum.Error
                    };
                }
                else
                {
                    // Must come before GenerateFile, which receives only the rows; the parameter
                    // and the type id reach the mapper through this call.
                    _exportMetadataCsvMapperService.SetContext(exportParameter, metadataTypeIds.First());

                    _exportMetadataCsvMapperService.GenerateFile(metadataExports);

                    // Success is returned without a status from GenerateFile; its failures surface
                    // only as exceptions caught in GenerateExport.
                    return new ExportResult
                    {
                        Result = ExportResultEnum.Success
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
