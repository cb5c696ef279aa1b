/*
 * Role name strings, written as display text with spaces rather than identifiers.
 */
namespace CalreVik.Contracts.Constants.Security
{
    public class RoleKeys
    {
        public const string Administrator = "Administrator";
        public const string ChiefDataOfficer = "Chief Data Officer";
        public const string DataSteward = "Data Steward";
        /// <summary>
        /// SimpleUser's value is User, the same text as UsersKeys.UserLogin, though one names a
        /// role and the other a login.
        /// </summary>
        public const string SimpleUser = "User";
        public const string DataOwner = "Data Owner";
        public const string DataProtectionOfficer = "Data Protection Officer";
        public const string DataQualityManager = "Data Quality Manager";
        public const string MasterDataManager = "Master Data Manager";
        public const string ChiefTechnologyOfficer = "Chief Technology Officer";
        public const string ProductOwner = "Product Owner";
        public const string Everyone = "Everyone";
        /// <summary>
        /// This value, BusinessAdministrator and ChiefInformationSecurityOfficer lower-case every
        /// word after the first, unlike the other roles.
        /// </summary>
        public const string ITAdministrator = "IT administrator";
        public const string BusinessAdministrator = "Business administrator";
        public const string DataAnalyst = "Data Analyst";
        public const string ChiefInformationSecurityOfficer = "Chief information security officer";
    }
}
