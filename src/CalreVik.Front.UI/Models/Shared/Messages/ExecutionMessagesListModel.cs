/*
 * Collects execution message models in order. IMessage instances go through the factory, which
 * picks the model type.
 */
using CalreVik.Framework.ExecutionMessages;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Models.Shared.Messages
{
    public class ExecutionMessagesListModel
	{
		private readonly MessageModelFactory _messageModelFactory;
		public ExecutionMessagesListModel(MessageModelFactory messageModelFactory)
		{
			_messageModelFactory = messageModelFactory;
			Messages = new List<ExecutionMessageModel>();
		}

		/// <summary>
		/// Recomputed on every read: the levels present among the messages, sorted by LevelId, with
		/// one entry per level.
		/// </summary>
		public IEnumerable<MessageLevelModel> MessageLevels => Messages.Select(m=>m.MessageLevel).OrderBy(m=>m.LevelId).DistinctBy(m=>m.LevelId);
		public IEnumerable<ExecutionMessageModel> Messages { get;  set; }

		/// <summary>
		/// Add casts Messages back to List, so it only works while Messages still holds a List. If
		/// the setter assigns any other sequence, Add throws.
		/// </summary>
		public void Add(ExecutionMessageModel messageModel)
		{
			((List<ExecutionMessageModel>) Messages).Add(messageModel);
		}

		public void Add(IMessage message)
		{
			Add( _messageModelFactory.GetModel(message));
		}

		/// <summary>
		/// Each message is added in its original order, each one converted by the factory.
		/// </summary>
		public void Load(IEnumerable<IMessage> messages)
		{
			MoreLinq.MoreEnumerable.ForEach(messages, Add);
		}
	}
}
