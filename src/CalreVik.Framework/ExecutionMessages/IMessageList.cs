using System;
using System.Collections.Generic;

namespace CalreVik.Framework.ExecutionMessages
{
    /// <summary>
    /// Represents a list of texual info/warning message, for instance to inform the user of the outcome of an operation
    /// </summary>
    public interface IMessageList
    {
        /// <summary>
        /// MessageEmitted lets listeners react to messages as they are added.
        /// </summary>
        void AddMessages(IEnumerable<IMessage> messages);
        void Add(IMessage message);
        IEnumerable<IMessage> GetMessages();
        /// <summary>
        /// The count is returned as a long.
        /// </summary>
        long Count();

        bool ContainsErrors();

        bool ContainsWarnings();
        void Clear();
        event EventHandler<MessageEventArgs> MessageEmitted;
    }
}
