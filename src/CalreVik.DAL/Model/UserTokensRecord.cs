/*
 * Entity for a user token row, keyed by UserTokenId and linked to its user through UserId and the
 * Users navigation property.
 */
using CalreVik.Framework.DAL.Types;
using System;

namespace CalreVik.DAL.Model
{
    [System.Diagnostics.DebuggerDisplay("UserTokensRecord Id={UserTokenId}")]
	public class UserTokensRecord : IKeyedEntity
    {
		// Primary Key
		public long UserTokenId{ get; set; }
		// Functional Fields
		public long UserId{ get; set; }
		public string TokenValue{ get; set; }
		public DateTime CreationTime{ get; set; }
		public DateTime? DateUsage{ get; set; }
		public DateTime? DateDisabled{ get; set; }
		public string Usage{ get; set; }
		
		// Navigation Properties
		public virtual UsersRecord Users { get; set; }
		
        public bool IsNew => EntityId == null;

        public long? EntityId
        {
            get
            {
                // A key of 0 means the row has not been stored yet. UserTokenId 0 gives null and
                // makes IsNew true, while 15 gives 15 and makes IsNew false.
                if (UserTokenId == 0)
                    return null;
                return UserTokenId;
            }
        }

	}

}
