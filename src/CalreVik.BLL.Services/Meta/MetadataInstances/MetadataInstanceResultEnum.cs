using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Meta.MetadataInstances
{
    /// <summary>
    /// Result codes for metadata instance actions. Most are localized from
    /// "UI.AdvancedModule.MetadataInstanceAction". DeletionRequestSuccess comes from
    /// "Generic.Notifications". Values have no explicit numbers, so their order sets their integer
    /// value.
    /// </summary>
    public enum MetadataInstanceResultEnum
    {
        
        /// <summary>
        /// The metadata instance creation was successful
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "addSuccess")]
        AddSuccess,

        /// <summary>
        /// The metadata instance update was successful
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "updateSuccess")]
        UpdateSuccess,

        /// <summary>
        /// The metadata instance deletion was successful
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "deleteSuccess")]
        DeleteSuccess,


        /// <summary>
        /// The metadata instance update deletion request was successful
        /// </summary>
        [LocalizedDescription("Generic.Notifications", "deletionRequestSuccess")]
        DeletionRequestSuccess,

        /// <summary>
        /// The metadata instance update restore  was successful
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "restoreSuccess")]
        RestoreSuccess,

        /// <summary>
        /// The metadata instance creation an error occured
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "addError")]
        AddError,

        /// <summary>
        /// The metadata instance update an error occured
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "updateError")]
        UpdateError,

        /// <summary>
        /// The metadata instance deletion an error occured
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "deleteError")]
        DeleteError,

        /// <summary>
        /// The metadata instance restore an error occured
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "restoreError")]
        RestoreError,

        /// <summary>
        /// The metadata instance already exists error
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "deleteError")]
        AlreadyExist,

        /// <summary>
        /// Error on the metadata instance (attributes not set correctly)
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "Error")]
        Error,

        /// <summary>
        /// Transfer the metadata instance was successful
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "transferSuccess")]
        TransferSuccess,

        /// <summary>
        /// Transfer the metadata instance an error occured
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "transferError")]
        TransferError,

        /// <summary>
        /// The deletion of multiple metadata has succeded
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "deleteListSuccess")]
        DeleteListSuccess,

        /// <summary>
        /// The deletion of multiple metadata has failed
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "deleteListError")]
        DeleteListError,

        /// <summary>
        /// The metadata instance transfer an error occured
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "noMetadataToTransfer")]
        NoMetadataToTransfer,

        /// <summary>
        /// The metadata instance deletion an error occured
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.MetadataInstanceAction", "noMetadataToDelete")]
        NoMetadataToDelete
    }
}
