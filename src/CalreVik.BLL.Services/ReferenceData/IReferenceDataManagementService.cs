using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;

namespace CalreVik.BLL.Services.ReferenceData
{

    /// <summary>
    /// Switches reference data on or off for a type or an association definition and reruns the
    /// computations that depend on it. Each call can recompute many values.
    /// </summary>
    public interface IReferenceDataManagementService
    {
        /// <summary>
        /// Validate the structure : 
        ///  - Create ReferenceData linkage if not exists
        /// Execute management service actions :
        ///  - ConvertObsoleteLinksToAmbiguousLinksService.Execute
        ///  - ReferencingComputationService.ComputeAll
        ///  - ValidateFieldValuesLessThanReferenceData.ValidateAll
        /// </summary>
        /// <param name="structure">The type or the association where to activate reference data</param>
        /// <param name="recomputeReportTable"></param>
        /// <returns></returns>
        void EnableReferenceData(FieldAssociableElement structure, bool recomputeReportTable = false);

        /// <summary>
        /// Disable data reference on metadataType <br/>
        /// execute :
        ///  - execute ComputationForMetadataTypeFieldService.UpdateReferencingFieldValues
        /// 
        /// </summary>
        /// <param name="metadataType"></param>
        void DisableReferenceDataOnMetadataType(MetadataType metadataType);

        /// <summary>
        /// Disable data reference on associationDefinition <br/>
        /// execute :
        ///  - execute ComputationForMetadataTypeFieldService.UpdateReferencingFieldValues
        /// </summary>
        /// <param name="associationDefinition"></param>
        void DisableReferenceDataOnAssociationDefinition(AssociationDefinition associationDefinition);

    }
}
