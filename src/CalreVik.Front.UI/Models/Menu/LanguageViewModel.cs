using CalreVik.BLL.Core.Entities.Globalization;
using System;

namespace CalreVik.Front.UI.Models.Menu
{
    /// <summary>
    /// A language choice for the menu.
    /// </summary>
    public class LanguageViewModel
    {
        public long? Id
        {
            get;
            set;
        }

        /// <summary>
        /// The English name of the language (ex: french )
        /// </summary>
        public String EnglishName
        {
            get;
            set;
        }

        /// <summary>
        /// The native name of the language ( ex: français )
        /// Can be different than English name (Ex: deutsch (german) )
        /// </summary>
        public String NativeName
        {
            get;
            set;
        }

        public String ISOName
        {
            get;
            set;
        }

        public bool IsDefault
        {
            get;
            set;
        }

        public bool IsActive
        {
            get;
            set;
        }

        /// <summary>
        /// Copied from Language in Load along with the other fields.
        /// </summary>
        public string StyleKey
        {
            get;
            set;
        }

        /// <summary>
        /// Copies every property except IsActive, which keeps whatever value it had before. Source
        /// must not be null.
        /// </summary>
        public void Load(Language source)
        {
            this.Id = source.Id;
            this.EnglishName = source.EnglishName;
            this.NativeName = source.NativeName;
            this.ISOName = source.ISOName;
            this.IsDefault = source.IsDefault;
            this.StyleKey = source.StyleKey;
        }
    }
}
