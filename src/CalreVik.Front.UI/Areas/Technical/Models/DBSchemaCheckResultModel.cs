/*
 * Wraps the messages from a database schema check so they can be shown through the shared
 * execution-result model.
 */
using CalreVik.Front.UI.Models.Shared.Messages;
using CalreVik.Framework.ExecutionMessages;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Technical.Models;

public class DBSchemaCheckResultModel : ExecutionResultModelBase
{
    public DBSchemaCheckResultModel(MessageModelFactory messageModelFactory,
        IHttpContextAccessor httpContextAccessor) : base(messageModelFactory,
        httpContextAccessor)
    {
    }

    /// <summary>
    /// Passes the whole message list to the base InnerLoad; this class adds no handling of its own.
    /// </summary>
    public void Load(MessageList messageList)
    {
        InnerLoad(messageList);
    }
}
