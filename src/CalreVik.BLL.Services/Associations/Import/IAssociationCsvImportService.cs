/*
 * Extends IFileImportService with settable properties for an association CSV import: the target
 * language, association definition, domain, the user's domain-role metadata rights, acting user
 * and a nullable schedule execution id. These values are properties rather than arguments to a
 * call.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.FileSystem.FileImport.Service;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Associations.Import
{
    public interface IAssociationCsvImportService : IFileImportService
    {
        ILanguage TargetLanguage { get; set; }
        AssociationDefinition AssociationDefinition { get; set; }
        IDomain Domain { get; set; }
        IEnumerable<DomainRoleMetadataRights> UserDomainRoleMetadataRights { get; set; }
        IUserExtendedInfos ActingUser { get; set; }
        long? ScheduleExecutionId { get; set; }
    }
}
