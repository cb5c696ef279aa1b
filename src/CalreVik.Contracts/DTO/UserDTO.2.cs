/*
 * Carries one 'User' row under the contract name "User". It holds names, login, email, last
 * connection, an enabled flag, a default language link, a picture key, customer visibility, and
 * creation, update and deletion stamps. Members serialize alphabetically since no Order is given.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'User'.
    /// </summary>
    [DebuggerDisplay("UserDTO Id={Id}")]
    [DataContract(Name = "User")]
    public class UserDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public String LastName { get; set; }
        [DataMember]
        public String FirstName { get; set; }
        [DataMember]
        public String Login { get; set; }
        [DataMember]
        public String Email { get; set; }
        /// <summary>
        /// LastConnection is nullable, so a user who never connected can be sent with null.
        /// </summary>
        [DataMember]
        public DateTime? LastConnection { get; set; }
        /// <summary>
        /// AccountEnabled is a plain Boolean. Omitting it in a payload yields a disabled account
        /// value of false.
        /// </summary>
        [DataMember]
        public Boolean AccountEnabled { get; set; }
        [DataMember]
        public Int64? DefaultLanguageId { get; set; }
        /// <summary>
        /// The lowercase string here is the same type as String in the other members.
        /// </summary>
        [DataMember]
        public string PictureKey { get; set; }
        [DataMember]
        public Boolean VisibleForCustomer { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public Int64? CreationUserId { get; set; }
        [DataMember]
        public DateTime? UpdateTime { get; set; }
        [DataMember]
        public Int64? UpdateUserId { get; set; }
        /// <summary>
        /// DeleteTime and DeleteUserId are independent nullables with no consistency check.
        /// </summary>
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public Int64? DeleteUserId { get; set; }
    }
}
