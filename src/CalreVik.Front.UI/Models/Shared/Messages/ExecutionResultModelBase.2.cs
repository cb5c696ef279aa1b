/*
 * Base class for result view models that report a status, a simulation flag and a list of
 * execution messages. The message list shares the injected factory, so IMessage entries become the
 * matching model type.
 */
using System;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.Front.UI.Models.Shared.Messages
{
    public abstract class ExecutionResultModelBase : CalreVikViewModelBase
    {
        public string Status { get; set; }
		   
		public bool Simulation { get; set; }
		public ExecutionMessagesListModel Messages { get; set; }
		protected ExecutionResultModelBase(MessageModelFactory messageModelFactory)
		{
			Messages = new ExecutionMessagesListModel(messageModelFactory);
		}

		public void AddMessage(IMessage message)
		{
			Messages.Add(message);
		}
		/// <summary>
		/// This overload builds a plain ExecutionMessageModel directly and bypasses the factory.
		/// </summary>
		public void AddMessage(MessageLevelEnum level, string messageText, DateTime time)
		{
			var model=new ExecutionMessageModel();
			model.Load(level, messageText, time);
			Messages.Add(model);
		}

		/// <summary>
		/// Derived classes call InnerLoad to append every message in the list, each one converted
		/// through the factory.
		/// </summary>
		protected void InnerLoad(IMessageList messageList)
		{
			foreach (var message in messageList.GetMessages())
			{
				AddMessage(message);
			}
		}
	}
}
