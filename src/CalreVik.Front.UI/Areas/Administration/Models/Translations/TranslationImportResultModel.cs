/*
 * Result page for a translation import that carries the imported file name and the target
 * language. SetImportResult first hands the messages to the base InnerLoad and then sets Status,
 * so the given status is what remains after the call.
 */
using Microsoft.AspNetCore.Http;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Front.UI.Models.Shared.Messages;

namespace CalreVik.Front.UI.Areas.Administration.Models.Translations;

public class TranslationImportResultModel : ExecutionResultModelBase
{
    public string ImportedFile { get; set; }

    public string TargetLanguage { get; set; }

    public TranslationImportResultModel(
        MessageModelFactory messageModelFactory,IHttpContextAccessor httpContextAccessor)
        : base(messageModelFactory, httpContextAccessor)
    {
        DisplayingUserProfileButton = true;
    }

    public void SetImportResult(string status, IMessageList messages)
    {
        InnerLoad(messages);
        Status = status;
    }
}
