/*
 * Stores one user's value for one setting definition as a string, along with the time it was
 * created.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("UserSettingsRecord Id={UserSettingId}")]
    public class UserSettingsRecord : IKeyedEntity
    {
        public long UserSettingId { get; set; }
        public long SettingDefinitionId { get; set; }
        public long UserId { get; set; }
        /// <summary>
        /// SettingValue is kept as text whatever the setting's type, so any parsing is left to the
        /// code that reads it.
        /// </summary>
        public string SettingValue { get; set; }
        /// <summary>
        /// CreationTime cannot be null; if it is never set, it is DateTime.MinValue.
        /// </summary>
        public DateTime CreationTime { get; set; }

        public virtual SettingDefinitionsRecord SettingDefinitions { get; set; }
        public virtual UsersRecord Users { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                if (UserSettingId != 0)
                    return UserSettingId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}
