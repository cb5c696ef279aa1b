/*
 * Pairs a message level with its display label and whether it is shown by default.
 */
using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.Front.UI.Models.Shared.Messages
{
	public class MessageLevelModel
	{
		public MessageLevelEnum LevelId { get; set; }
		public string LevelLabel { get; set; }
		/// <summary>
		/// Only Debug messages are hidden by default.
		/// </summary>
		public bool VisibleByDefault => this.LevelId != MessageLevelEnum.Debug;

		public MessageLevelModel(MessageLevelEnum messageLevel)
		{
			LevelId = messageLevel;
			LevelLabel = GetTranslation(messageLevel);
		}

		/// <summary>
		/// The four known levels map to fixed French labels. Any other level falls back to its enum
		/// name.
		/// </summary>
		private string GetTranslation(MessageLevelEnum messageLevel)
		{
			if (messageLevel == MessageLevelEnum.Debug) return "Détails";
			if (messageLevel == MessageLevelEnum.Information) return "Informations";
			if (messageLevel == MessageLevelEnum.Warning) return "Avertissements";
			if (messageLevel == MessageLevelEnum.Error) return "Erreurs";
			return messageLevel.ToString();
		}
	}
}
