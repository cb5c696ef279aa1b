/*
 * Runs a translation file import in stages: a derived class reads the stream into line facades,
 * LoadLines checks and turns them into pending items and labels, and SaveChanges writes them. The
 * message container must be set first, because LoadLines and IsValidFile report through it. A
 * header with a warning or error stops loading before any line is processed. Each other line is
 * checked by the line tester and then resolved into a group, an item and a label.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.BLL.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Formats;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Message;
using CalreVik.Framework.Extensions;
using NLog;

namespace CalreVik.BLL.Services.Globalization.Import
{
	internal abstract class TranslationFileProcessingBase<TTranslationLineFacade>
		: ITranslationFileProcessing where TTranslationLineFacade : ITranslationLineFacade 
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		private readonly ILanguageService _languageService;
		protected readonly IFileToObjectsReaderService FileReaderService;
		private readonly ITranslationService _translationService;
		protected readonly ITranslationTypeService TranslationTypeService;
		protected readonly ITranslationLineTester<TTranslationLineFacade> TranslationLineTester;
		private readonly ITranslationGroupService _translationGroupService;
		protected readonly ITranslationItemService TranslationItemService;
		private readonly ITranslationLabelService _translationLabelService;
		private readonly IUITranslationProvider _uiTranslationProvider;
		private readonly IDomainService _domainService;

		/// <summary>
		/// Set through SetMessageContainer. LoadLines, ProcessLabel and IsValidFile use it without
		/// a null check.
		/// </summary>
		private IMessageList _messageContainer;
		protected readonly List<TranslationItem> ItemsToSave = new List<TranslationItem>();
		private readonly List<TranslationLabel> _labelsToSave = new List<TranslationLabel>();

		/// <summary>
		/// Filled by the derived ReadFile. LoadLines refuses to run while it is still null.
		/// </summary>
		protected List<TTranslationLineFacade> LinesToProcess;

		public TranslationFileProcessingBase(ILanguageService languageService, IFileToObjectsReaderService fileReaderService,
			ITranslationService translationService, ITranslationLineTester<TTranslationLineFacade> translationLineTester,
			ITranslationGroupService translationGroupService, ITranslationTypeService translationTypeService, 
			ITranslationItemService translationItemService, ITranslationLabelService translationLabelService, IUITranslationProvider uiTranslationProvider,
			IDomainService domainService)
		{
			this._languageService = languageService;
			this.FileReaderService = fileReaderService;
			this._translationService = translationService;
			this.TranslationLineTester = translationLineTester;
			this.TranslationTypeService = translationTypeService;
			this._translationGroupService = translationGroupService;
			this.TranslationItemService = translationItemService;
			this._translationLabelService = translationLabelService;
			_uiTranslationProvider = uiTranslationProvider;
			_domainService = domainService;
		}

		public void SetMessageContainer(IMessageList messageContainer)
		{
			_messageContainer = messageContainer;
		}

		public void LoadLines(Language targetLanguage)
		{
			if (LinesToProcess is null)
			{
				throw new InvalidOperationException("ReadFile must be called before LoadLines");
			}
			
			var headerLine = LinesToProcess.Find(l => l.IsFirstLine);
			var headerMessages = TranslationLineTester.GetLineMessages(headerLine).ToList();
			// A bad header stops the whole load after its messages are recorded, so no line is
			// turned into items or labels.
			if (headerMessages.Any(m => m.IsWarningOrError))
			{
				_messageContainer.AddMessages(headerMessages);
				return;
			}
			
			DetectDuplicates(LinesToProcess);
			
			// The count includes the header line, so a header plus 10 data lines reports 11.
			_messageContainer.Add(new FileImportMessage(MessageLevelEnum.Info, _uiTranslationProvider.GetLabelFormat("Translations.Import", "UsableLineCount", LinesToProcess.Count)));
			
			foreach (var translationLine in LinesToProcess)
			{
				try
				{
					if (translationLine.IsFirstLine)
					{
						continue;
					}
				
					var lineMessages = TranslationLineTester.GetLineMessages(translationLine).ToList();
					// A line with any warning or error only adds its messages; no group, item or
					// label is built for it.
					if (lineMessages.Any(m => m.IsWarningOrError))
					{
						_messageContainer.AddMessages(lineMessages);
						continue;
					}
				
					// The order matters: the item is looked up within the group, and the label is
					// attached to the item.
					var group = ProcessGroup(translationLine);
					var item = ProcessItem(group, translationLine);
					ProcessLabel(item, translationLine, targetLanguage);
				}
				catch (Exception ex)
				{
					// An unexpected failure on any line is logged with its raw text and number and
					// then rethrown. This stops the loop, and lists built so far stay in memory.
					Logger.Error(ex, "Error while processing translation file at line " + translationLine.RawLine + " (line number " + translationLine.LineNumber + ")");
					throw;
				}
			}
			
			var message = _uiTranslationProvider.GetLabelFormat("Translations.Import", "ImportStatistics", ItemsToSave.Count, _labelsToSave.Count);
			_messageContainer.Add(new FileImportMessage(MessageLevelEnum.Info, message));
		}

		public abstract void ReadFile(Stream stream, Encoding encoding);

		/// <summary>
		/// Items are saved before labels. The labels built in ProcessLabel hold references to these
		/// items.
		/// </summary>
		public void SaveChanges(IUserInfos user)
		{
			if (ItemsToSave == null || _labelsToSave == null)
			{
				throw new InvalidOperationException("The change list seems to have not been built. Call LoadLines before to call SaveChanges");
			}
	
			TranslationItemService.SaveList(ItemsToSave);
			_translationLabelService.SaveList(_labelsToSave, user);
		}

		private TranslationGroup ProcessGroup(TTranslationLineFacade translationLine)
		{
			string groupName = translationLine.TranslationGroupKey;
			
			return _translationGroupService.GetByTypeAndName(translationLine.TranslationType, groupName);
		}

		protected abstract void DetectDuplicates(List<TTranslationLineFacade> linesToProcess);

		protected abstract TranslationItem ProcessItem(TranslationGroup group, TTranslationLineFacade line);

		private void ProcessLabel(TranslationItem item, TTranslationLineFacade line, Language targetLanguage)
		{
			var rawText = line.TranslationLabel;

			// Looks first among labels already queued in this run, so several lines for the same
			// item and language all act on one pending label.
			var existingItem = _labelsToSave.FirstOrDefault(l => l.TranslationItem == item && l.LanguageId == targetLanguage.Id);

			// Only items that already exist are searched for a stored label; a new item cannot
			// have one yet.
			if (existingItem is null && !item.IsNew)
			{
				existingItem = _translationService.SearchExactTranslation(item, targetLanguage);
			}

			if (existingItem is null)
			{
				existingItem = new TranslationLabel(_languageService, item, targetLanguage.Id.GetValueOrThrow());
				// ParsedLabelType is read with .Value, which throws if it is null. Lines only
				// reach this point when the tester reported no warning or error.
				existingItem.SetLabelValue(line.ParsedLabelType!.Value, rawText);
				_labelsToSave.Add(existingItem);
				_messageContainer.Add(new FileImportMessage(MessageLevelEnum.Info, "A new value will be created", line.TranslationFileLine));
			}
			else if (existingItem.GetLabelValue(line.ParsedLabelType!.Value) != rawText)
			{
				var newItem = existingItem.ShallowCopy();
				newItem.SetLabelValue(line.ParsedLabelType!.Value, rawText);
				
				_labelsToSave.Remove(existingItem);
				_labelsToSave.Add(newItem);
				_messageContainer.Add(new FileImportMessage(MessageLevelEnum.Info, "The existing value will be updated", line.TranslationFileLine));
			}
			else
			{
				var message = _uiTranslationProvider.GetLabel("Translations.Import", "SameValueAsExisting");
				
				_messageContainer.Add(new FileImportMessage(MessageLevelEnum.Ok, message, line.TranslationFileLine));
			}
		}

		/// <summary>
		/// Depends on the message container holding all header and line messages, so call it after
		/// LoadLines.
		/// </summary>
		public bool IsValidFile()
		{
			return !_messageContainer.ContainsErrors();
		}
	}
}
