using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.BLL.Services.Meta.Import
{
    /// <summary>
    /// Service for manage metadata instances flat file import.
    /// </summary>
    public interface IMetadataFileProcessing
    {
        /// <summary>
        /// Determines whether the import file is conform with current metadata type or not.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is valid file; otherwise, <c>false</c>.
        /// </returns>
        bool IsValidFile();

        /// <summary>
        /// Reads the file.
        /// </summary>
        /// <param name="stream">The flat file stream.</param>
        /// <param name="encoding">The file encoding.</param>
        /// <param name="fileParsingSettings">The file parsing settings.</param>
        /// <returns>
        /// A DataTable of the file to import.
        /// </returns>
        DataTable ReadFile(Stream stream, Encoding encoding, FileParsingSettings fileParsingSettings);


        /// <summary>
        /// Loads the data table lines into metadata instances.
        /// </summary>
        /// <param name="targetLanguage">The target language.</param>
        /// <param name="metadataType">Type of the metadata.</param>
        /// <param name="domain">The domain.</param>
        /// <param name="domainRoleMetadataRights">The domain role metadata rights.</param>
        /// <param name="actingUser">The acting user.</param>
        /// <param name="rights"></param>
        /// <param name="fileParsingSettings">The file parsing settings.</param>
        /// <param name="forTranslation">if set to <c>true</c> [for translation].</param>
        /// <param name="scheduleExecutionId">The schedule execution identifier.</param>
        /// <returns>
        /// Import execution result.
        ///     </returns>
        StatisticalImportResult LoadLines(
            ILanguage targetLanguage,
            MetadataType metadataType,
            IDomain domain,
            List<DomainRoleMetadataRights> domainRoleMetadataRights,
            IUserExtendedInfos actingUser,
            List<RoleAndDomain> rights,
            FileParsingSettings fileParsingSettings,
            bool forTranslation = false,
            long? scheduleExecutionId = null);


        /// <summary>
        /// Gets the metadata instances that will be used to import metadata.
        /// </summary>
        /// <returns>List of instances.</returns>
        IList<MetadataInstance> GetMetadataInstances();

        /// <summary>
        /// Gets the association instances that will be used to import metadata.
        /// </summary>
        /// <returns>List of instances.</returns>
        IList<AssociationInstance> GetAssociationInstances();

        /// <summary>
        /// Sets the message container.
        /// </summary>
        /// <param name="messageContainer">The message container.</param>
        void SetMessageContainer(IMessageList messageContainer);
    }
}
