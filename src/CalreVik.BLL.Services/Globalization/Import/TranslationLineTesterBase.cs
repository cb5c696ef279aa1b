using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.DAL.Model.ModelHelper;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.Message;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Services.Globalization.Import
{
    /// <summary>
    /// This abstract class is the base class for test of incoming translation lines.
    /// </summary>
    /// <typeparam name="TTranslationLineFacade">Implementation of <see cref="ITranslationLineFacade"/></typeparam>
    internal abstract class TranslationLineTesterBase<TTranslationLineFacade>
        : ITranslationLineTester<TTranslationLineFacade>
        where TTranslationLineFacade : ITranslationLineFacade
    {
        /// <summary>
        /// Model helper for translation objects.
        /// </summary>
        protected readonly TranslationModelHelper ModelHelper;

        /// <summary>
        /// Provider of core UI labels.
        /// </summary>
        protected readonly IUITranslationProvider UITranslationProvider;

        /// <summary>
        /// Translation groups service.
        /// </summary>
        private readonly ITranslationGroupService _groupService;

        /// <summary>
        /// Construction by injection.
        /// </summary>
        /// <param name="modelHelper">Helper class for read-only translation model objects.</param>
        /// <param name="uiTranslationProvider">Provider of core UI labels.</param>
        /// <param name="groupService">Service to manage translation groups.</param>
        protected TranslationLineTesterBase(
            TranslationModelHelper modelHelper,
            IUITranslationProvider uiTranslationProvider,
            ITranslationGroupService groupService)
        {
            ModelHelper = modelHelper;
            UITranslationProvider = uiTranslationProvider;
            _groupService = groupService;
        }

        /// <summary>
        /// Check if the translation line has any error.
        /// </summary>
        /// <param name="translationLine">The line to be validated.</param>
        /// <returns>True if the line does not contain at least one error.</returns>
        public bool IsValid(TTranslationLineFacade translationLine)
        {
            // GetLineMessages yields lazily, so All stops at the first warning or error and the
            // later checks are not run. A line whose messages are all below warning level still
            // counts as valid.
            return GetLineMessages(translationLine).All(m => !m.IsWarningOrError);
        }

        /// <summary>
        /// Collect all error and warning message from tests.
        /// </summary>
        /// <param name="translationLine">Line for which the tests should be run.</param>
        /// <returns>An enumeration of <see cref="IFileImportMessage"/> object.</returns>
        public virtual IEnumerable<IFileImportMessage> GetLineMessages(TTranslationLineFacade translationLine)
        {
            // This is an iterator, so nothing here runs until the result is enumerated. That
            // includes the exception for an unknown line type. The header line is checked only by
            // VerifyHeader and never by the data-line validations.
            if (translationLine.IsFirstLine)
            {
                var headerMessage = VerifyHeader(translationLine);

                if (headerMessage != null)
                {
                    yield return headerMessage;
                }
            }
            else if (translationLine.IsDataLine)
            {
                // The checks run in this order: group, item, label type, label. Each one returns
                // at most one message. A failing check does not stop the next, so a fully
                // enumerated data line can yield up to five messages, counting the duplicate
                // error.
                var validations = new List<Func<TTranslationLineFacade, IFileImportMessage>>
                {
                    ValidateTranslationGroup,
                    ValidateTranslationItem,
                    ValidateTranslationLabelType,
                    ValidateTranslationLabel,
                };

                foreach (var function in validations)
                {
                    var message = function(translationLine);

                    if (message != null)
                    {
                        yield return message;
                    }
                }

                // A duplicate is reported at Error level, so IsValid returns false for every
                // occurrence flagged as duplicate.
                if (translationLine.IsDuplicate)
                {
                    yield return new FileImportMessage(
                        MessageLevelEnum.Error,
                        "The line appears more than once in the document for the same group/item. Only the last occurrence will be used",
                        translationLine.TranslationFileLine);
                }
            }
            else
            {
                throw new System.NotImplementedException("Unknown line type : " + translationLine.RawLine);
            }
        }

        /// <summary>
        /// Validate the group key of a translation line.
        /// </summary>
        /// <param name="translationLine">The translation line to be validated.</param>
        /// <returns>Null of the group key is valid, an error message otherwise.</returns>
        protected IFileImportMessage ValidateTranslationGroup(TTranslationLineFacade translationLine)
        {
            var groupKey = translationLine.TranslationGroupKey;

            // The length rule accepts more than 2 characters and strictly fewer than
            // GetMaxGroupLength(). For example, a maximum of 50 allows lengths 3 to 49.
            if (!groupKey.IsValid(true) || groupKey.Length <= 2 || !(groupKey.Length < ModelHelper.GetMaxGroupLength()))
            {
                return new FileImportMessage(
                    MessageLevelEnum.Error,
                    "Translation group key \"" + translationLine.TranslationGroupKey +
                    "\" does not meet requirements (must be alphanumeric with dots, at least 4 characters long)",
                    translationLine.TranslationFileLine);
            }

            // The group is looked up only after the key passes the format checks, so malformed
            // keys never reach the service. A key must match an existing group of the line's
            // TranslationType, and that group must be UserUpdatable.
            var group = _groupService.GetByTypeAndName(translationLine.TranslationType, groupKey);

            if (group != null)
            {
                if (!group.UserUpdatable)
                {
                    return new FileImportMessage(
                        MessageLevelEnum.Error,
                        "Translation group key \"" + translationLine.TranslationGroupKey +
                        "\" can't be modified by end user",
                        translationLine.TranslationFileLine);
                }
            }
            else
            {
                return new FileImportMessage(
                    MessageLevelEnum.Error,
                    "The translation group \"" + translationLine.TranslationGroupKey + "\" was not existing.",
                    translationLine.TranslationFileLine);
            }

            return null;
        }


        /// <summary>
        /// Validate the item of a translation line.
        /// </summary>
        /// <param name="translationLine">The translation line to be validated.</param>
        /// <returns>Null if the value is valid, an error message otherwise.</returns>
        protected abstract IFileImportMessage ValidateTranslationItem(TTranslationLineFacade translationLine);

        /// <summary>
        /// Validate the label type of a translation line.
        /// </summary>
        /// <param name="translationLine">The translation line to be validated.</param>
        /// <returns>Null if the value is valid, an error message otherwise.</returns>
        protected IFileImportMessage ValidateTranslationLabelType(TTranslationLineFacade translationLine)
        {
            // A null ParsedLabelType means the raw LabelType text could not be parsed. The message
            // quotes the raw text as read from the file.
            if (!translationLine.ParsedLabelType.HasValue)
            {
                return new FileImportMessage(
                    MessageLevelEnum.Error,
                    "Unable to parse " + translationLine.TranslationFileLine.LabelType + " as a valid label type",
                    translationLine.TranslationFileLine);
            }

            return null;
        }

        /// <summary>
        /// Validate the label of a translation line.
        /// </summary>
        /// <param name="translationLine">The translation line to be validated.</param>
        /// <returns>Null if the value is valid, an error message otherwise.</returns>
        protected IFileImportMessage ValidateTranslationLabel(TTranslationLineFacade translationLine)
        {
            var label = translationLine.TranslationLabel;
            // The length limit is inclusive: a label exactly GetMaxLabelLength() long passes.
            // Over-length is reported before emptiness. A whitespace-only label counts as empty.
            if (label.Length > ModelHelper.GetMaxLabelLength())
            {
                return new FileImportMessage(
                    MessageLevelEnum.Error,
                    "Translation label \"" + translationLine.TranslationLabel + "\" does not meet requirements",
                    translationLine.TranslationFileLine);
            }

            if (string.IsNullOrWhiteSpace(label))
            {
                return new FileImportMessage(
                    MessageLevelEnum.Error,
                    "Translation label is empty",
                    translationLine.TranslationFileLine);
            }

            return null;
        }

        /// <summary>
        /// Validate the first (header) line of the file.
        /// </summary>
        /// <param name="header">The header line.</param>
        /// <returns>Null of the header is valid, an error message otherwise.</returns>
        protected abstract IFileImportMessage VerifyHeader(TTranslationLineFacade header);

    }
}
