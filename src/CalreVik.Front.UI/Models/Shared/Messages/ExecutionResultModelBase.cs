/*
 * Abstract view-model base that holds a status string, a simulation flag and a list of execution
 * messages. The constructor builds the message list from the injected factory. Messages then
 * arrive in one of three ways: singly as an IMessage, as a level, text and time triple built into
 * a plain ExecutionMessageModel, or in bulk through InnerLoad. InnerLoad walks an IMessageList and
 * adds each message in the order GetMessages returns them.
 */
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Framework.ExecutionMessages;
using Microsoft.AspNetCore.Http;
using System;

namespace CalreVik.Front.UI.Models.Shared.Messages
{
    public abstract class ExecutionResultModelBase : CalreVikViewModelBase
    {
        public string Status { get; set; }
        public bool Simulation { get; set; }
        public ExecutionMessagesListModel Messages { get; set; }

        protected ExecutionResultModelBase(MessageModelFactory messageModelFactory, IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            Messages = new ExecutionMessagesListModel(messageModelFactory);
        }

        public void AddMessage(IMessage message)
        {
            Messages.Add(message);
        }

        /// <summary>
        /// This overload builds the model itself and adds it without an IMessage, so the entry
        /// always takes the plain ExecutionMessageModel form.
        /// </summary>
        public void AddMessage(MessageLevelEnum level, string messageText, DateTime time)
        {
            var messageModel = new ExecutionMessageModel();
            messageModel.Load(level, messageText, time);
            Messages.Add(messageModel);
        }

        protected void InnerLoad(IMessageList messageList)
        {
            foreach (var message in messageList.GetMessages())
            {
                AddMessage(message);
            }
        }
    }
}
