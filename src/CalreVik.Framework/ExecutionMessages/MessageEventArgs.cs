namespace CalreVik.Framework.ExecutionMessages
{
    /// <summary>
    /// Carries the message just added to a message list
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(IMessage message)
        {
            Message = message;
        }

        public IMessage Message { get; }
    }
}
