using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Services.Meta.MetadataInstances
{
    /// <summary>
    /// Saves, updates, deletes and restores metadata instances. metadataDeleteTypeKey selects
    /// logical or physical deletion.
    /// </summary>
    public interface IMetadataInstanceManagementService
    {
        /// <summary>
        /// Update the given metadata instance.
        /// </summary>
        /// <param name="metadataInstance">Metadata Instance</param>
        /// <param name="currentLanguageId">Current language id</param>
        /// <param name="metadataOriginKey">The metadata origin key.</param>
        /// <param name="userId">Id of the updating user</param>
        /// <param name="forceSave"></param>
        MetadataInstanceResult Update(MetadataInstance metadataInstance, long currentLanguageId, string metadataOriginKey, long userId, bool forceSave = false);

        /// <summary>
        /// Deletes the given metadata instance.
        /// This method is used when delete came from transition action.
        /// </summary>
        /// <param name="id">Metadata Instance id</param>
        /// <param name="user">The user </param>
        /// <param name="metadataDeleteTypeKey">The metadata delete type: logical or physical</param>
        MetadataInstanceResult MetadataInstanceDeleteOnWorkflowTransitionAction(long id, IUserExtendedInfos user, string metadataDeleteTypeKey);

        /// <summary>
        /// Deletes all the metadatainstnace of a domain
        /// </summary>
        /// <param name="domainId">domainId of  the domain</param>
        /// <param name="userId">user that performs te deletion</param>
        /// <returns>Status of deletion.</returns>
        MetadataInstanceResultEnum DeleteForDomain(long? domainId, long userId);

        /// <summary>
        /// Saves a list of metadata instances.
        /// </summary>
        /// <param name="metadataInstances">List of metadata instances to save.</param>
        /// <param name="userId">Id of user to set as active.</param>
        /// <param name="enableAutocomplete">The enable autocomplete. Set true only for main instance saving or update</param>
        /// <param name="restoreDefaultWorkflowState">The restore default workflow state.</param>
        /// <param name="isUpdateAction">if set to <c>true</c> [restore default workflow state].</param>
        void SaveList(IList<MetadataInstance> metadataInstances, long userId, bool enableAutocomplete = false, bool restoreDefaultWorkflowState = true, bool isUpdateAction = true);

        /// <summary>
        /// Logically delete a list of metadata instances.
        /// </summary>
        /// <param name="metadataInstances">List of metadata instances to logically delete.</param>
        /// <param name="userId">Id of user to set as active.</param>
        /// <param name="metadataDeleteTypeKey">The metadata delete type: logical or physical</param>
        /// <param name="deletion">The deletion.</param>
        void LogicalDelete(IList<MetadataInstance> metadataInstances, long? userId, string metadataDeleteTypeKey, Deletion deletion = null);

        /// <summary>
        /// Check if a given metadata instance already has a parent metadata instance.
        /// </summary>
        /// <param name="metadataChild">metadata instance that could already have a parent</param>
        /// <param name="associationDefinition">association definition</param>
        /// <returns>True if metadata instance has a parent. False instead</returns>
        bool MetadataAlreadyHasParent(MetadataInstance metadataChild, AssociationDefinition associationDefinition);

        /// <summary>
        /// Restore Metadata instances and their childrens if necessary.
        /// </summary>
        /// <param name="metadataInstances">a list of metadata instances to restore (included childrens)</param>
        /// <param name="userId">id of a user</param>
        List<MetadataInstanceResult> RestoreMetadata(List<MetadataInstance> metadataInstances, long userId);
    }


    /// <summary>
    /// This class defines the deletion mode
    /// </summary>
    public enum MetadataDeletionMode
    {
        /// <summary>
        /// The portal deletion mode
        /// </summary>
        Portal,

        /// <summary>
        /// The advanced module deletion mode
        /// </summary>
        AdvancedModule,

        /// <summary>
        /// The impact analysis deletion mode
        /// </summary>
        ImpactAnalysis,

        /// <summary>
        /// The advanced module deletion mode for multiselect liste
        /// </summary>
        AdvancedModuleList
    }
}
