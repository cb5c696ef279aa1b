using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.FileSystem.FileImport.Service;

namespace CalreVik.BLL.Services.Meta.GlobalizationImport
{
    /// <summary>
    /// Service for manage metadata translation csv file import.
    /// </summary>
    public interface IMetadataTranslationCsvImportService : IFileImportService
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
        MetadataType MetadataType { get; set; }

        /// <summary>
        /// Gets or sets the domain.
        /// </summary>
        IDomain Domain { get; set; }

        /// <summary>
        /// Gets or sets the domain role metadata rights.
        /// </summary>
        IEnumerable<DomainRoleMetadataRights> UserDomainRoleMetadataRights { get; set; }

        /// <summary>
        /// Gets or sets the acting user.
        /// </summary>
        IUserExtendedInfos ActingUser { get; set; }

        /// <summary>
        /// Gets or sets the rights across domains.
        /// </summary>
        List<RoleAndDomain> RightsAcrossDomains { get; set; }

        /// <summary>
        /// Gets or sets the schedule execution identifier.
        /// </summary>
        long? ScheduleExecutionId { get; set; }
    }
}
