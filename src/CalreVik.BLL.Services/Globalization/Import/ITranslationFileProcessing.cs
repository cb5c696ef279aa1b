/*
 * Declares staged handling of a translation file. The stages are a validity check, reading a
 * Stream with a given Encoding, loading lines against a target Language, and saving changes for an
 * IUserInfos. An IMessageList is passed in through a separate setter rather than on each call.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.ExecutionMessages;
using System.IO;
using System.Text;

namespace CalreVik.BLL.Services.Globalization.Import
{
    public interface ITranslationFileProcessing
    {
        bool IsValidFile();
        void ReadFile(Stream stream, Encoding encoding);
        void LoadLines(Language targetLanguage);
        void SaveChanges(IUserInfos user);
        void SetMessageContainer(IMessageList messageContainer);
    }
}
