/*
 * Declares the per-row steps of a metadata import over DataTable rows. The steps cover setting
 * context with a language and acting user, reading field values from a column, and resolving
 * domain ids. Further steps compute keys, match existing metadata and check ancestry and
 * parent-child links. The rest filter fields by user rights and log conflicts. Many methods take
 * the raw line text and a row id together with an IMessageList and a StatisticalImportResult, so
 * outcomes can be reported against the source row.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.ImportExportCommon.Mapping.GenericMapping;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.BLL.Services.Security.UserSecurity;
using System.Collections.Generic;
using System.Data;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.BLL.Services.ImportExportCommon
{
    public interface IImportFileProcessing
    {
        void SetContext(ILanguage targetLanguage, IUserExtendedInfos actingUser);
        void SetFieldValueFactoryLanguage(ILanguage targetLanguage);
        string ImportToServer(Field field, List<string> listFieldValue, ILanguage targetLanguage, long? importDomainId);

        /// <summary>
        /// Takes a FieldValueCollection and returns one. The rights list, metadata type,
        /// association definition, language and schedule execution id are all optional and default
        /// to null.
        /// </summary>
        FieldValueCollection ReadAndLoadFieldValue(FieldValueCollection fieldValueCollection, Field field, DataColumn column, DataRow row, string rawLine, int rowId, long? domainId, List<RoleAndDomain> rights = null,
            MetadataType metadataType = null, AssociationDefinition associationDefinition = null, ILanguage targetLanguage = null, long? scheduleExecutionId = null);

        long? RetrieveDomainIdFromMetadataMapping(DataRow row, string rawLine, int rowId, IDomain defaultDomain, MetadataMappingRule metadataMappingRule);
        /// <summary>
        /// Try pattern: the bool result goes with the MetadataInstanceInfos returned through the
        /// out parameter.
        /// </summary>
        bool TryToCreateTemporaryMetadata(FieldValueCollection fieldValueCollection, MetadataType metadataType, out MetadataInstanceInfos metadataInfos);
        /// <summary>
        /// domaineId is a non-nullable long here, while other members carry domain ids as long? or
        /// as a FieldValue.
        /// </summary>
        string ComputeKey(string metadataTypeId, string compositeKey, long domaineId);

        /// <summary>
        /// The dictionary is passed by ref, so the implementation may replace it with a new
        /// instance and the caller sees that reference afterwards.
        /// </summary>
        List<MetadataInstanceImportCsv> GetExistingMetadata(string compositeKey, FieldValue domainId, MetadataType metadataType,
            MetadataMappingRule structure, ref Dictionary<string, List<MetadataInstanceImportCsv>> metadataInstanceFoundByCompositeKey);

        /// <summary>
        /// Receives the same kind of composite-key dictionary, but by value. It also takes a
        /// ThreadSafeList of metadata and a plain List of associations, both already added.
        /// </summary>
        bool CheckAncestry(Dictionary<string, MetadataInstanceInfos> metadataInfos, MetadataInstanceImportCsv potentialChildren, MetadataMappingRule mappingRule,
            ThreadSafeList<MetadataInstanceImportCsv> alreadyAddedMetadata, List<AssociationInstance> alreadyAddedAssociation,
            Dictionary<string, List<MetadataInstanceImportCsv>> metadataInstanceFoundByCompositeKey);

        bool CheckParentChildRelation(MetadataInstance children, List<AssociationInstance> alreadyAddedAssociation, List<MetadataInstance> existingParentMetadata);

        AssociationDefinition GetParentChildAssociationDefinitionBetween(MetadataType parent, MetadataType child);

        void LogMultipleAncestryFound(int displayedRowId, string rawLine, List<MetadataInstance> conflictingObjects, IMessageList messageContainer);

        /// <summary>
        /// Takes the acting rights list, a domain id, the row text and id, and the field values. It
        /// also receives the message container, the statistics object and a long schedule message
        /// value, the same trio that GetDomainFieldValue takes.
        /// </summary>
        bool CheckCompositeKeyFieldAccess(
            List<ImportMetadataTypeRights> userMetadataTypeRights,
            long domainId,
            string rowLine, int displayedRowId,
            FieldValueCollection fieldValueCollection,
            MetadataType metadataType,
            IMessageList messageContainer,
            StatisticalImportResult statisticalImport,
            long scheduleMessageRightMetadata);

        /// <summary>
        /// Returns a FieldValueCollection; the trailing metadataInstance and associationInstance
        /// parameters default to null.
        /// </summary>
        FieldValueCollection RemovingValuesForNonEditableFields(FieldValueCollection fieldValueCollection, bool isCreation, int displayedRowId, StatisticalImportResult statisticalImportResult
            , long scheduleMessageNotEditableField
            , MetadataInstance metadataInstance = null, AssociationInstance associationInstance = null);

        /// <summary>
        /// Takes the mapping rules, rights list, domain id and target language alongside the
        /// isCreation flag, and returns a FieldValueCollection.
        /// </summary>
        FieldValueCollection AddingValuesForAutomaticFields(MetadataType metadataType, FieldValueCollection fieldValueCollection
            , MetadataMappingRule mappingRules, bool isCreation, List<ImportMetadataTypeRights> userRights, long domainId, ILanguage targetLanguage);

        FieldValue GetDomainFieldValue(FieldValueCollection fieldValueCollection, string rowLine, int displayedRowId, IMessageList messageContainer,
            StatisticalImportResult statisticalImportResult, long scheduleMessageRightMetadata);

        /// <summary>
        /// importedMetadataType defaults to null and createParentOption to false.
        /// </summary>
        List<ImportMetadataTypeRights> LoadingUserRights(List<DomainRoleMetadataRights> domainRoleMetadataRights, List<MetadataType> metadataTypesForAncestry,
            MetadataType importedMetadataType = null, bool createParentOption = false);
    }
}
