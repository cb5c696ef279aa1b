using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Services.Meta.Fields
{
    /// <summary>
    /// Creates, updates and deletes fields and their translations. Creation takes separate French
    /// and English names and descriptions, all defaulting to null. Single deletes return one
    /// result, and FieldsDelete returns one result per id in the list.
    /// </summary>
    public interface IFieldsManagementService
    {
        /// <summary>
        /// Deletes a field if possible.
        /// </summary>
        /// <param name="id">Field id.</param>
        /// <returns>Result of action.</returns>
        FieldManagementResult FieldDelete(long id);

        /// <summary>
        /// Deletes multiple fields.
        /// </summary>
        /// <param name="listId">List of fields id.</param>
        /// <returns>List of action results.</returns>
        IEnumerable<FieldManagementResult> FieldsDelete(List<long> listId);

        /// <summary>
        /// Creates a new field.
        /// </summary>
        /// <param name="field">A field to save.</param>
        ///<param name="fieldFrenchName">field french name</param>
        ///<param name="fieldFrenchDescription">field french description</param>
        ///<param name="fieldEnglishName">field english name</param>
        /// <param name="fieldEnglishDescription">field english description</param>
        /// <param name="isDefaultCreation">is default creation</param>
        /// <param name="userDeletable">is user deletable</param>
        /// <param name="valueListId">value list id</param>
        /// <param name="user">user</param>
        /// <returns>Result of action.</returns>
        FieldManagementResult Create(Field field, string fieldFrenchName = null, string fieldFrenchDescription = null, string fieldEnglishName = null, string fieldEnglishDescription = null, bool isDefaultCreation = false, bool userDeletable = true, long? valueListId = null, IUserInfos user = null);

        /// <summary>
        /// Updates a field.
        /// </summary>
        /// <param name="field">A field to save.</param>
        /// <param name="label">label</param>
        /// <param name="description">description</param>
        /// <param name="categoryHasChanged">category has changed</param>
        /// <param name="updateTranslatability">boolean to indicate if translatability has changed and need be propaged</param>
        /// <param name="valueListId">list id</param>
        /// <returns>Result of action</returns>
        FieldManagementResult Update(Field field, string label, string description, bool categoryHasChanged = false, bool updateTranslatability = false, long? valueListId = null);

        /// <summary>
        /// Verify if Field label is already exist to an homonym field for the same metadata type.
        /// </summary>
        /// <param name="label">homonym field name.</param>
        /// <param name="field">A field to save.</param>
        /// <returns>If field exists return true, else return false.</returns>
        bool ExistHomonymField(string label, Field field);

        /// <summary>
        /// Verify if Field label is already exist to an homonym field for the same language.
        /// </summary>
        /// <param name="label">homonym field name.</param>
        /// <param name="field">A field to save.</param>
        /// <returns>If field exists return true, else return false.</returns>
        bool ExistHomonymFieldByLabel(string label, Field field);

        /// <summary>
        /// Creates default fields for creation of a metadata type.
        /// </summary>
        /// <param name="metadataType">New metadata type.</param>
        void CreateDefaultFieldsForMetadataType(MetadataType metadataType);

        /// <summary>
        /// Creates the reference data.
        /// </summary>
        /// <param name="fieldAssociableElement">The field associable element.</param>
        void CreateReferenceDataField(FieldAssociableElement fieldAssociableElement);

        /// <summary>
        /// Creates the ranking field.
        /// </summary>
        /// <param name="fieldAssociableElement">The field associable element.</param>
        void CreateRankingField(FieldAssociableElement fieldAssociableElement);

        /// <summary>
        /// Creates the tool technology field.
        /// </summary>
        /// <param name="fieldAssociableElement">The field associable element.</param>
        /// <returns>FieldManagementResult</returns>
        FieldManagementResult CreateToolTechnologyField(FieldAssociableElement fieldAssociableElement);

        /// <summary>
        /// Creates the tool URL field.
        /// </summary>
        /// <param name="fieldAssociableElement">The field associable element.</param>
        /// <param name="isVisible">the field visibility</param>
        /// <returns><see cref="FieldManagementResultEnum.AlreadyExist" /> if already exist or Result of related action.</returns>
        FieldManagementResult CreateToolUrlField(FieldAssociableElement fieldAssociableElement, bool isVisible);

        /// <summary>
        /// Creates default fields for creation of an association definition.
        /// </summary>
        /// <param name="associationDefinition">New association definition.</param>
        void CreateDefaultFieldsForAssociationDefinition(AssociationDefinition associationDefinition);

        /// <summary>
        /// Updates the translation.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="field">The field.</param>
        /// <param name="user">The user.</param>
        /// <param name="language">The language.</param>
        void UpdateTranslation(string name, string description, ITranslatableEntity field, IUserInfos user = null, ILanguage language = null);

        /// <summary>
        /// Creates the field DQ threshold for the given associationdefinition
        /// </summary>
        /// <param name="associationDefinitionId">The association definition identifier.</param>
        void CreateDataQualityThresholdFieldsForAssociationDefinition(long? associationDefinitionId);

        /// <summary>
        /// Creates the field DQ value for the given associationdefinition
        /// </summary>
        /// <param name="associationDefinitionId">The association definition identifier.</param>
        void CreateDataQualityValueFieldsForAssociationDefinition(long? associationDefinitionId);

        /// <summary>
        /// Gets the fields that has allowDataQualityViewAndMetrics equals to true.
        /// </summary>
        List<Field> GetAllWeightableFields();

        /// <summary>
        /// Gets the fields that has valueStorageName equals to parentField.
        /// </summary>
        List<Field> GetFieldsThatReferenceGivenField(Field parentField);
    }
}
