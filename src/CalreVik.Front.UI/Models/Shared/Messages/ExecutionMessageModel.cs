/*
 * Display form of one execution message: its text, level and time. Either Load overload can fill
 * it, one from an IMessage and one from separate values. The setters are private, so only the two
 * Load methods change the state.
 */
using CalreVik.Framework.ExecutionMessages;
using System;

namespace CalreVik.Front.UI.Models.Shared.Messages
{
	public class ExecutionMessageModel
	{
		public string Message { get; private set; }
		public MessageLevelModel MessageLevel { get; private set; }
		public DateTime MessageTime { get; private set; }
		public void Load(IMessage message)
		{
			Message = message.Message;
			// Wrapping the level in MessageLevelModel also works out its display label.
			MessageLevel = new MessageLevelModel(message.MessageLevel);
			MessageTime = message.MessageTime;
		}

		public void Load(MessageLevelEnum level, string message, DateTime time)
		{
			Message = message;
			MessageLevel = new MessageLevelModel(level);
			MessageTime = time;
		}
	}
}
