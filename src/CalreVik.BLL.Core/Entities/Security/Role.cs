using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Security
{
    /// <summary>
    /// This object summarizes a feature that was set to a Role in the application. 
    /// It cannot be added with the dynamic properties, since all cominaisons are used at runtime to get access rights to application services.
    /// </summary>
    [DebuggerDisplay("Role {PrintableIdentifier}")]
    public class Role: ParameterElementBase, ILogicalDelete
    {
        static Logger Logger = LogManager.GetCurrentClassLogger();

        #region Entity properties

        #endregion

        #region Entity metadata
 
        /// <summary>
        /// Informational property that returns a string representation of the entity.
        /// </summary>
        public override string PrintableIdentifier
        {
            // Printed as "Role:null with key '...'" while the role has no Id.
            get { return "Role:" + this.Id.SafeToString("null") + " with key '" + this.InternalName + "'"; }
        }

        /// <summary>
        /// Defines whether the role can be created at exploration level or not.
        /// </summary>
        public bool UserDeletable { get; set; }

        /// <summary>
        /// Defines whether the role is visible or not. For any kind of development or config purposes
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Priority of the role for any calling object (for container types only).
        /// </summary>
        public int? PriorityOrder { get; set; }
        #endregion

        #region ILogicalDelete implementation

        /// <summary>
        /// The date/time the role was deleted, null when not deleted.
        /// </summary>
        public DateTime? DeleteTime { get; set; }

        /// <summary>
        /// The user who deleted the role.
        /// </summary>
        public long? DeleteUserId { get; set; }

        /// <summary>
        /// States that the role is marked for deletion at next save.
        /// </summary>
        public bool DeleteAtNextSave { get; internal set; }

        /// <summary>
        /// States that the role has been deleted.
        /// </summary>
        public bool IsDeleted
        {
            // Deletion is known only from DeleteTime. MarkForDeletion sets it before any save, so
            // IsDeleted is already true for a role that is only marked.
            get { return this.DeleteTime.HasValue; }
        }

        /// <summary>
        /// Marks the role for a logical deletion at next save.
        /// </summary>
        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            // Any deletionId is rejected before the other checks, even for a role already marked.
            if (deletionId.HasValue)
                throw new NotImplementedException("The Role entity does not support deletions");

            // A repeated call is a no-op. It must come before the IsDeleted check, because marking
            // already set DeleteTime and would otherwise throw.
            if (this.DeleteAtNextSave)
                return;

            if (this.IsDeleted)
                throw new InvalidOperationException("Role with Id " + this.Id.ToString() + " : unable to delete an entity already deleted");

            // An unsaved role cannot be logically deleted, since it has no row to flag.
            if (this.IsNew)
                throw new InvalidOperationException("Role : unable to delete an entity with PK = null");

            // This is local time from DateTime.Now. DeleteUserId may be null when no user is
            // given.
            this.DeleteTime = DateTime.Now;
            this.DeleteUserId = deleteUserId;
            this.DeleteAtNextSave = true;
        }
        #endregion

        #region IEntityTranslatable implementation

        public override string TranslationGroupKey
        {
            get
            {
                return "Entities.Roles";
            }
        }
        #endregion
    }

    /// <summary>
    /// Entity serializable representing security filters to include in the serialized command's parameterization.
    /// </summary>
    public class SecurityFilter: Framework.DAL.StoredProcedureExecution.ISerializableParameter
    {
        /// <summary>
        /// The domain Id, Zero when the domain is unknwon or cannot be specified
        /// </summary>
        public long DomainId { get; set; }

        /// <summary>
        /// The user's roles
        /// </summary>
        public List<long> RoleIds { get; set; }

        /// <summary>
        /// Default contructor
        /// </summary>
        public SecurityFilter()
            :base()
        {
            // RoleIds starts as an empty list, so a fresh filter serializes its roles as [] rather
            // than null.
            RoleIds = new List<long>();
        }

        /// <summary>
        /// Serialize the parameters to pass to the command
        /// </summary>
        public string GetSerializedParameters()
        {
            // All public properties are serialized. A fresh instance gives
            // {"DomainId":0,"RoleIds":[]}.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    }
}
