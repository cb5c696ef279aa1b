/*
 * Holds the texts of one translation item in one language: main and long label, tooltip,
 * description and abbreviation. It also records when the label was last updated and by which user.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("TranslationLabelsRecord Id={TranslationLabelId}")]
    public class TranslationLabelsRecord : IKeyedEntity
    {
        public long TranslationLabelId { get; set; }
        public long TranslationItemId { get; set; }
        public long LanguageId { get; set; }
        public string MainLabel { get; set; }
        public string LongLabel { get; set; }
        public string Tooltip { get; set; }
        public string Description { get; set; }
        public string Abbreviation { get; set; }
        /// <summary>
        /// Both update fields are nullable, so a label can exist with no update time or user
        /// recorded.
        /// </summary>
        public DateTime? UpdateTime { get; set; }
        public long? UpdateUserId { get; set; }

        public virtual LanguagesRecord Languages { get; set; }
        public virtual TranslationItemsRecord TranslationItems { get; set; }
        public virtual UsersRecord Users { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                // EntityId stays null while TranslationLabelId is 0, and IsNew is read from that.
                if (TranslationLabelId != 0)
                    return TranslationLabelId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}
