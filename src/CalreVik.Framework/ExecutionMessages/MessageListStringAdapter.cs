using CalreVik.Framework.Abstractions;

namespace CalreVik.Framework.ExecutionMessages
{
    /// <summary>
    /// Turns a message list into text, one message per line
    /// </summary>
    public class MessageListStringAdapter : IAdapter<string>
    {
        private readonly IMessageList _messages;

        public MessageListStringAdapter(IMessageList messages)
        {
            _messages = messages;
        }

        public string Adapt()
        {
            if (_messages == null) return string.Empty;
            return string.Join(Environment.NewLine, _messages.GetMessages().Select(m => m.ToString()));
        }
    }
}
