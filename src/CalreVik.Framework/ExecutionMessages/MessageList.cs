/*
 * Collects execution messages under a lock and notifies subscribers through MessageEmitted after
 * each message is stored. Readers get copies, so the error and warning checks work on a snapshot
 * taken when they are called.
 */
namespace CalreVik.Framework.ExecutionMessages
{
    /// <summary>
    /// Thread-safe list of execution messages; raises MessageEmitted for each added message
    /// </summary>
    public class MessageList : IMessageList
    {
        private readonly List<IMessage> _messages = new List<IMessage>();
        private readonly object _lock = new object();

        public event EventHandler<MessageEventArgs> MessageEmitted;

        public void AddMessages(IEnumerable<IMessage> messages)
        {
            if (messages == null) return;
            foreach (var message in messages)
            {
                Add(message);
            }
        }

        public void Add(IMessage message)
        {
            // A null message is skipped without raising the event, also when it comes through
            // AddMessages.
            if (message == null) return;
            lock (_lock)
            {
                _messages.Add(message);
            }
            // Raised outside the lock, so a slow handler doesn't block other threads that add
            // messages; with concurrent adds, events may fire in a different order from storage.
            MessageEmitted?.Invoke(this, new MessageEventArgs(message));
        }

        public IEnumerable<IMessage> GetMessages()
        {
            lock (_lock)
            {
                return _messages.ToList();
            }
        }

        public long Count()
        {
            lock (_lock)
            {
                return _messages.Count;
            }
        }

        public bool ContainsErrors()
        {
            return GetMessages().Any(m => m.MessageLevel == MessageLevelEnum.Error);
        }

        public bool ContainsWarnings()
        {
            return GetMessages().Any(m => m.MessageLevel == MessageLevelEnum.Warning);
        }

        public void Clear()
        {
            lock (_lock)
            {
                // Clearing raises no event.
                _messages.Clear();
            }
        }
    }
}
