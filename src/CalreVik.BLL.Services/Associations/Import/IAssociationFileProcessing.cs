/*
 * Declares the steps for processing an association file. It can validate the file and read a
 * stream into a DataTable with an encoding and parsing settings. It then loads lines into
 * associations using the language, definition, rights, domain and acting user, and loads field
 * values for one row's ancestry. Changes are saved separately through SaveChanges, and messages go
 * to a container set through SetMessageContainer.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.ImportExportCommon.Mapping.GenericMapping;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace CalreVik.BLL.Services.Associations.Import
{
    public interface IAssociationFileProcessing
    {
        bool IsValidFile();

        /// <summary>
        /// Parsing follows the given FileParsingSettings, which LoadLines also receives.
        /// </summary>
        DataTable ReadFile(Stream stream, Encoding encoding, FileParsingSettings fileParsingSettings);

        /// <summary>
        /// Returns a StatisticalImportResult. Rights are passed as a List here, while the import
        /// service exposes them as an IEnumerable; ScheduleExecutionId defaults to null.
        /// </summary>
        StatisticalImportResult LoadLines(
           ILanguage targetLanguage,
            AssociationDefinition associationDefinition,
            List<DomainRoleMetadataRights> domainRoleMetadataRights,
            IDomain domain,
            IUserExtendedInfos actingUser,
            FileParsingSettings fileParsingSettings,
            long? ScheduleExecutionId = null);

        /// <summary>
        /// Takes one row both as a DataRow and as its raw line text, with a displayed row id, and
        /// returns the values as a FieldValueCollection.
        /// </summary>
        FieldValueCollection LoadAssociatioFieldValuesForAncestry(DataTable dataTable, AssociationDefinitionMappingRule associationDefinitionMappingRule,
            ILanguage targetLanguage,
            AssociationDefinition associationDefinition,
            IUserExtendedInfos actingUser,
            DataRow row, string rawLine, int displayedRowId, long? scheduleExecutionId = null);

        /// <summary>
        /// Takes a nullable user id and is declared apart from LoadLines.
        /// </summary>
        void SaveChanges(long? userId);

        void SetMessageContainer(IMessageList messageContainer);
    }
}
