/*
 * Generic checker over any ITranslationLineFacade type. It works on one line at a time, returning
 * that line's import messages or a single validity flag.
 */
using CalreVik.Framework.FileSystem.FileImport.Message;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Globalization.Import
{
    public interface ITranslationLineTester<TTranslationLineFacade> where TTranslationLineFacade : ITranslationLineFacade
    {
        IEnumerable<IFileImportMessage> GetLineMessages(TTranslationLineFacade translationLine);
        bool IsValid(TTranslationLineFacade translationLine);
    }
}
