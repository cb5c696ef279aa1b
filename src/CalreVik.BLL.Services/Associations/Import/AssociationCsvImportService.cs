/*
 * Reads and imports an association CSV file for a configured association definition, domain,
 * language and acting user. Callers set those properties first, because ControlIntegrity rejects
 * any of the required ones that are missing. ReadFile clears one shared message list, passes it to
 * the file tester and the file processor, verifies the file, detects its encoding and parses it
 * into a table. When auto-mapping is off, ReadFile also returns that table as per-column previews.
 * ImportFile runs ReadFile, loads the lines, saves unless simulating, and refreshes portal menus
 * when instances were added.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileImport.Entity;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Message;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.FileImport.Service;
using CalreVik.Framework.FileSystem.FileImport.Statistical;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using NLog;

#endregion

namespace CalreVik.BLL.Services.Associations.Import
{
    public class AssociationCsvImportService : IAssociationCsvImportService
    {
        private readonly IAssociationFileTester _associationFileTester;
        private readonly IAssociationFileProcessing _associationFileProcessing;
        private readonly IUITranslationProvider _uiTranslationProvider;
        private readonly IPortalMenuCalculationService _portalMenuCalculationService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The tester and processor receive this list and write into it, so everything reported
        /// during one import ends up here. Each ReadFile call clears it, and the same instance
        /// keeps it between calls.
        /// </summary>
        private readonly MessageList _messages;

        public AssociationCsvImportService(IAssociationFileTester associationFileTester, IAssociationFileProcessing associationFileProcessing, IUITranslationProvider uiTranslationProvider, IPortalMenuCalculationService portalMenuCalculationService)
        {
            _associationFileTester = associationFileTester;
            _associationFileProcessing = associationFileProcessing;
            _uiTranslationProvider = uiTranslationProvider;
            _portalMenuCalculationService = portalMenuCalculationService;
            _messages = new MessageList();
        }

        #region IImportService Members

        /// <summary>
        /// Any exception, including those from ControlIntegrity, becomes a Failing result. A failed
        /// verification returns Failing together with the collected messages.
        /// </summary>
        public ImportReadFileResult ReadFile(IMemoryFile memoryFile, FileParsingSettings fileParsingSettings)
        {
            string fileName = memoryFile.Filename;
            try
            {
                // Throws NullReferenceException when a required property is unset, and the general
                // catch below turns that into a Failing result.
                ControlIntegrity();

                Stream memoryFileContent = memoryFile.FileContent;

                Logger.Info("Processing metadata file " + fileName);

                // The list is cleared before the tester and processor receive it, so messages from
                // an earlier call on this instance do not carry over.
                _messages.Clear();

                _associationFileTester.SetMessageContainer(_messages);
                if (!_associationFileTester.VerifyFile(memoryFileContent, fileName))
                {
                    return new ImportReadFileResult(ImportStatusEnum.Failing, _messages);
                }

                _associationFileProcessing.SetMessageContainer(_messages);

                if (Simulate)
                {
                    _messages.Add(new FileImportMessage(MessageLevelEnum.Information, _uiTranslationProvider.GetLabel("Association.Import", "RunningSimulation")));
                }

                // The encoding is detected from the stream content, and the parser then reads the
                // file with it.
                Encoding encodageFichier = new FileEncodingTools().GetEncoding(memoryFileContent);

                DataTable fileContenuPourAffiche = _associationFileProcessing.ReadFile(memoryFileContent, encodageFichier, fileParsingSettings);

                MessageListStringAdapter messagesAdapter = new MessageListStringAdapter(_messages);
                Logger.Info("Messages emitted during import file operation on " + fileName + " : " + messagesAdapter.Adapt());

                ImportReadFileResult readFileResult = new ImportReadFileResult(ImportStatusEnum.Sucess);

                // With auto-mapping the result carries no column previews, only the success
                // status.
                if (!fileParsingSettings.AutoMapping)
                {
                    for (int i = 0; i < fileContenuPourAffiche.Columns.Count; i++)
                    {
                        string? columnRawName = fileContenuPourAffiche.Columns[i]?.ColumnName!;
                        // The split happens at the first underscore only, so "3_Name" gives
                        // "Name", "3_First_Name" gives "First_Name", and "Name" stays unchanged.
                        string columnSplittedName = columnRawName.Contains("_") ? columnRawName.Split(new char[] { '_' }, 2)[1] : columnRawName;

                        List<string> dataColumn = new();
                        // The raw-content column is left out of the preview. ColumnIndex still
                        // records the position in the table, so the indexes that follow it skip
                        // one value.
                        if (columnSplittedName != FlatFileToDataTableReaderService.RawContentColumnName)
                        {
                            for (int j = 0; j < fileContenuPourAffiche.Rows.Count; j++)
                            {
                                // Every cell is turned into a string, one list per column,
                                // covering all rows.
                                dataColumn.Add(fileContenuPourAffiche.Rows[j][i].ToString()!);
                            }

                            readFileResult.Columns.Add(new ColumnsFileRead { Header = columnSplittedName, Data = dataColumn, ColumnIndex = i });
                        }
                    }
                }

                return readFileResult;
            }
            catch (FileHelpers.FileHelpersException ex)
            {
                Logger.Warn(ex, "Error while processing CSV file " + fileName);

                _messages.Add(new FileImportMessage(MessageLevelEnum.Error, _uiTranslationProvider.GetLabel("Association.Import.Errors", "UnableToReadAsCSV")));

                return new ImportReadFileResult(ImportStatusEnum.Failing);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error while processing CSV file " + fileName);

                _messages.Add(new FileImportMessage(MessageLevelEnum.Error, _uiTranslationProvider.GetLabel("Association.Import.Errors", "UnableToReadAsCSV")));

                return new ImportReadFileResult(ImportStatusEnum.Failing);
            }
        }

        #endregion

        #region IAssociationImportService Members

        public AssociationDefinition AssociationDefinition { get; set; } = default!;

        public bool Simulate { get; set; }

        public ILanguage TargetLanguage { get; set; } = default!;

        public IDomain Domain { get; set; } = default!;

        public IUserExtendedInfos ActingUser { get; set; } = default!;

        public IEnumerable<DomainRoleMetadataRights> UserDomainRoleMetadataRights { get; set; } = default!;

        public long? ScheduleExecutionId { get; set; }
        
        private void ControlIntegrity()
        {
            if (AssociationDefinition == null)
            {
                throw new NullReferenceException("AssociationDefinition must be initialized to execute import");
            }

            if (Domain == null)
            {
                throw new NullReferenceException("Domain must be initialized to execute import");
            }

            if (TargetLanguage == null)
            {
                throw new NullReferenceException("TargetLanguage must be initialized to execute import");
            }

            if (UserDomainRoleMetadataRights == null)
            {
                throw new NullReferenceException("UserDomainRoleMetadataRights must be initialized to execute import");
            }
        }

        /// <summary>
        /// Any exception is turned into a Failing result that still carries the statistics gathered
        /// so far and the accumulated messages.
        /// </summary>
        public ImportFileResult ImportFile(IMemoryFile memoryFile, FileParsingSettings fileParsingSettings)
        {
            string fileName = memoryFile.Filename;
            StatisticalImportResult stats = new StatisticalImportResult();
            try
            {
                // Runs before ControlIntegrity and reads AssociationDefinition directly, so an
                // unset definition fails here instead. The outer catch handles it either way.
                PopulateAncestriesForDataQuality(fileParsingSettings);

                ControlIntegrity();

                // The read status is not checked here. Its messages, added to the shared list,
                // shape the status computed at the end.
                ReadFile(memoryFile, fileParsingSettings);
                stats = _associationFileProcessing.LoadLines(TargetLanguage, AssociationDefinition, UserDomainRoleMetadataRights.ToList(), Domain, ActingUser, fileParsingSettings, ScheduleExecutionId);

                try
                {
                    // In simulation, lines are loaded but nothing is saved and no menus are
                    // recalculated.
                    if (!Simulate)
                    {
                        _associationFileProcessing.SaveChanges(ActingUser.Id);
                        _messages.Add(new FileImportMessage(MessageLevelEnum.Information, _uiTranslationProvider.GetLabel("Association.Import", "UpdateDone")));

                        // Menus are recalculated only for this definition's Id, and only when at
                        // least one association instance was added successfully.
                        if (stats.AddSuccessAssociationInstance.Any())
                        {
                            _portalMenuCalculationService.ApplyAssociationInstancesChanges(new List<long> { AssociationDefinition.Id!.Value });
                        }
                    }
                }

                catch (Exception ex)
                {
                    string errorMsg = "Error while saving changes for " + fileName;
                    _messages.Add(new FileImportMessage(MessageLevelEnum.Error, errorMsg));
                    Logger.Error(ex, errorMsg);
                    // The rethrow reaches the outer catch, so a save failure leaves both this
                    // error message and the critical message in the list.
                    throw;
                }

                // The final status is derived from the levels of the messages gathered during
                // reading, loading and saving.
                return new ImportFileResult(ImportFileResult.GetStatusFromMessage(_messages), fileName, _messages, stats);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error while processing CSV file " + fileName);

                _messages.Add(new FileImportMessage(MessageLevelEnum.Error, "A critical error has happened during import. The error has been registered, please contact administrator in case of need."));

                return new ImportFileResult(ImportStatusEnum.Failing, fileName, _messages, stats);
            }
        }

        /// <summary>
        /// Only data-quality definitions get ancestries. Each element definition is mapped to a
        /// list of metadata type ids that starts with its own type id.
        /// </summary>
        private void PopulateAncestriesForDataQuality(FileParsingSettings fileParsingSettings)
        {
            if (AssociationDefinition.IsDataQuality)
            {
                // The selection is a dash-separated id chain whose first value is the direct
                // parent. For example, "12-7-3" gives ["12","7","3"], and an empty selection gives
                // an empty list.
                var ancestryId = !string.IsNullOrEmpty(fileParsingSettings.MetadataTypeAncestrySelected) ? fileParsingSettings.MetadataTypeAncestrySelected.Split('-').ToList() : new List<string>();
                foreach (var associationElementDefinition in AssociationDefinition.ElementDefinitions)
                {
                    long metadataTypeId = associationElementDefinition.MetadataTypeId.GetValueOrThrow();
                    List<long> associationElementAncestries = new List<long>() { metadataTypeId };

                    //On créé l'objet qui contient les ancetres sélectionnés via l'interface sachant que la premiere valeur est toujours le parent direct.
                    //On verifie que le metadonnée est bien le type parent
                    if (ancestryId.Count > 1 && metadataTypeId.ToString() == ancestryId.First())
                    {
                        // A part that is not numeric makes Convert.ToInt64 throw, and ImportFile
                        // reports that as a failed import.
                        associationElementAncestries = ancestryId.Select(id => Convert.ToInt64(id)).ToList();
                    }

                    fileParsingSettings.AssociationElementAncestries.Add(associationElementDefinition.Id.GetValueOrThrow(), associationElementAncestries);
                }
            }
        }


        #endregion
    }
}
