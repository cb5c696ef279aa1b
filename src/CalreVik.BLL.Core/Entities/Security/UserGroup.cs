using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.ModelValidation;
using CalreVik.Framework.Helpers;
using System;
using System.Diagnostics;
using NLog;

namespace CalreVik.BLL.Core.Entities.Security
{
    /// <summary>
    /// This object summarizes a feature that was set to a UserGroup in the application. 
    /// It cannot be added with the dynamic properties, since all cominaisons are used at runtime to get access rights to application services.
    /// </summary>
    [DebuggerDisplay("UserGroup {PrintableIdentifier}")]
    public class UserGroup: ParameterElementBase
    {
        static Logger Logger = LogManager.GetCurrentClassLogger();

        #region Entity metadata

        /// <summary>
        /// Informational property that returns a string representation of the entity.
        /// </summary>
        public override string PrintableIdentifier
        {
            // Printed as "UserGroup:null with key '...'" before the first save.
            get { return "UserGroup:" + this.Id.SafeToString("null") + " with key '" + this.InternalName + "'"; }
        }
        #endregion

        #region The user group characteristics
        /// <summary>
        /// If set to true, the group matches to any administratrors
        /// </summary>
        public bool IsAdministrator { get; set; }

        /// <summary>
        /// If set to true, the group matches to any technical administratrors
        /// </summary>
        public bool IsTechnicalAdministrator { get; set; }

        /// <summary>
        /// If set to true, the group is visible for customers
        /// </summary>
        public bool VisibleForCustomer { get; set; }
        #endregion

        /// <summary>
        /// The active directory GUID1 of the group, if set to one
        /// </summary>
        public Guid? LDAPGuid1 { get; set; }
        
        /// <summary>
        /// The active directory GUID2 of the group, if set to one
        /// </summary>
        public Guid? LDAPGuid2{ get; set; }

        /// <summary>
        /// The active directory key of the group, if set to one
        /// </summary>
        public string LDAPId { get; set; }

        /// <summary>
        /// If the group can be removed "on the fly" by end users
        /// </summary>
        public bool UserDeletable { get; set; }

        public bool IsVisible { get; set; }

         /// <summary>
         /// This flag is stored independently of the LDAP ids above. Nothing here ties the two
         /// together.
         /// </summary>
         public bool IsActiveDirectoryGroup { get; set; }

        #region IEntityTranslatable implementation

        public override string TranslationGroupKey
        {
            get
            {
                // Translations for user groups are looked up under this group key.
                return "Entities.UserGroups";
            }
        }
        #endregion
    }
}
