using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.FileSystem.FileImport.Service;

namespace CalreVik.BLL.Services.Meta.Import
{
    /// <summary>
    /// Service for manage metadata instances csv file import.
    /// </summary>
    public interface IMetadataCsvImportService : IFileImportService
    {
        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        ILanguage TargetLanguage { get; set; }

        /// <summary>
        /// Gets or sets the type of the metadata.
        /// </summary>
        /// <value>
        /// The type of the metadata.
        /// </value>
        MetadataType MetadataType { get; set; }

        /// <summary>
        /// Gets or sets the domain.
        /// </summary>
        /// <value>
        /// The domain.
        /// </value>
        IDomain Domain { get; set; }

        /// <summary>
        /// Gets or sets the domain role metadata rights.
        /// </summary>
        /// <value>
        /// The domain role metadata rights.
        /// </value>
        IEnumerable<DomainRoleMetadataRights> UserDomainRoleMetadataRights { get; set; }

        /// <summary>
        /// Gets or sets the acting user.
        /// </summary>
        /// <value>
        /// The acting user.
        /// </value>
        IUserExtendedInfos ActingUser { get; set; }

        /// <summary>
        /// Gets or sets the rights across domains.
        /// </summary>
        /// <value>
        /// The rights across domains.
        /// </value>
        List<RoleAndDomain> RightsAcrossDomains { get; set; }

        /// <summary>
        /// Gets or sets the schedule execution identifier.
        /// </summary>
        long? ScheduleExecutionId { get; set; }
    }
}
