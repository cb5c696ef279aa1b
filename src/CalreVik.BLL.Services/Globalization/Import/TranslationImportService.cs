/*
 * Runs one translation file import: verifies the file, reads it as CSV, loads its lines for the
 * target language and, unless Simulate is set, saves the changes with the acting user. The tester,
 * the file processor and this class all add to one shared message list, and that list goes into
 * every ImportFileResult. Verification, reading, loading and saving must run in that order. A
 * failed step returns a Failed result at once. The translation cache is cleared before loading and
 * again after a real save.
 */
using FileHelpers;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Message;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.FileImport.Service;
using CalreVik.Framework.FileSystem.FileImport.Statistical;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using LogManager = NLog.LogManager;

namespace CalreVik.BLL.Services.Globalization.Import
{
	public class TranslationImportService : ITranslationImportService, IFileImportService
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
		private readonly ITranslationCacheHelper _translationCacheHelper;
		private readonly ITranslationFileProcessing _translationFileProcessing;
		private readonly ITranslationFileTester _translationFileTester;
		private readonly IUITranslationProvider _uiTranslationProvider;
		/// <summary>
		/// Created once per service instance and cleared at the start of each ImportFile call, so
		/// one instance holds the messages of only one import at a time.
		/// </summary>
		private readonly MessageList _messages;

		/// <inheritdoc />
		public bool Simulate { get; set; }

		/// <inheritdoc />
		public IUserInfos ActingUser { get; set; }

		/// <inheritdoc />
		public Language TargetLanguage { get; set; }

		public TranslationImportService(ITranslationCacheHelper translationCacheHelper,
			ITranslationFileProcessing translationFileProcessing,
			ITranslationFileTester translationFileTester,
			IUITranslationProvider uiTranslationProvider)
		{
			_translationCacheHelper = translationCacheHelper;
			_translationFileProcessing = translationFileProcessing;
			_translationFileTester = translationFileTester;
			_uiTranslationProvider = uiTranslationProvider;
			_messages = new MessageList();
		}

		public ImportFileResult ImportFile(IMemoryFile memoryFile, FileParsingSettings fileParsingSettings)
		{
			var filename = memoryFile.Filename;
			var stream = memoryFile.FileContent;

			Logger.Info("Processing translation file " + filename);

			// prepare message list
			_messages.Clear();
			// The tester needs the container before VerifyFile so that the reasons for a rejected
			// file end up in the returned list.
			_translationFileTester.SetMessageContainer(_messages);

			// A file that fails verification returns here, before any encoding detection or CSV
			// reading.
			if (!_translationFileTester.VerifyFile(stream, filename))
				return new ImportFileResult(ImportStatusEnum.Failed, filename, _messages, new StatisticalImport());

			_translationFileProcessing.SetMessageContainer(_messages);
			if (Simulate)
			{
				_messages.Add(new FileImportMessage(MessageLevelEnum.Info, _uiTranslationProvider.GetLabel("Translations.Import", "RunningSimulation")));
			}

			try
			{
				// The encoding is detected from the same stream that ReadFile then reads.
				var encoding = new FileEncodingTools().GetEncoding(stream);

				_translationFileProcessing.ReadFile(stream, encoding);
				if (!_translationFileProcessing.IsValidFile())
					return new ImportFileResult(ImportStatusEnum.Failed, filename, _messages, new StatisticalImport());
			}
			catch (FileHelpersException ex)
			{
				// Only FileHelpersException is caught here, and this try is outside the later one,
				// so any other exception thrown while reading propagates out of ImportFile.
				Logger.Warn(ex, "Error while processing CSV file " + filename);
				_messages.Add(new FileImportMessage(MessageLevelEnum.Error, _uiTranslationProvider.GetLabel("Translations.Import.Errors", "UnableToReadAsCSV")));
				return new ImportFileResult(ImportStatusEnum.Failed, filename, _messages, new StatisticalImport());
			}

			try
			{
				// The cache is cleared before lines are loaded, and this happens in simulation
				// mode as well.
				_translationCacheHelper.ClearTranslationCache();

				// LoadLines works on the lines already read for TargetLanguage, and validity is
				// checked again because loading can add errors.
				_translationFileProcessing.LoadLines(this.TargetLanguage);
				if (!_translationFileProcessing.IsValidFile())
					return new ImportFileResult(ImportStatusEnum.Failed, filename, _messages, new StatisticalImport());

				try
				{
					if (!Simulate)
					{
						// Changes are saved only outside simulation, and the cache is cleared a
						// second time after the save succeeds.
						_translationFileProcessing.SaveChanges(ActingUser);
						_messages.Add(new FileImportMessage(MessageLevelEnum.Info, _uiTranslationProvider.GetLabel("Translations.Import", "UpdateDone")));

						_translationCacheHelper.ClearTranslationCache();
					}
					else
					{
						_messages.Add(new FileImportMessage(MessageLevelEnum.Info, _uiTranslationProvider.GetLabel("Translations.Import", "RunningSimulation")));
					}
				}
				catch (Exception saveException)
				{
					// Logged and rethrown so the outer catch adds the generic error message and
					// returns Failed.
					Logger.Error(saveException, "Error while saving changes for " + filename);
					throw;
				}

				// The status is not fixed to success. ImportFileResult.GetStatusFromMessage works
				// it out from all the messages gathered so far.
				return new ImportFileResult(ImportFileResult.GetStatusFromMessage(_messages), filename, _messages, new StatisticalImport());
			}
			catch (Exception processException)
			{
				Logger.Warn(processException, "Error while processing CSV file " + filename);
				// This text is hard-coded rather than fetched through the UI translation provider,
				// unlike the other messages.
				_messages.Add(new FileImportMessage(MessageLevelEnum.Error,
					"A critical error has happened during import. The error has been registered, please contact administrator in case of need.")
				);

				return new ImportFileResult(ImportStatusEnum.Failed, filename, _messages, new StatisticalImportResult());
			}
		}
	}
}
