using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Security.Associations
{
    /// <summary>
    /// This object summarizes a metadata rights summary to a role in the application. Such rights could apply to FieldCategories only.
    /// This entity cannot be added with the dynamic properties, since all cominaisons are used at runtime to get access rights to application services.
    /// </summary>
    [DebuggerDisplay("RoleRightMetadata Id={Id}")]
    public class RoleRightMetadata : IIdentifiable, IValidatable, IMetadataRight
    {
        #region IWritableEntity implemnentation

        /// <summary>
        /// States that the current entity as been persisted or not yet.
        /// </summary>
        public bool IsNew
        {
            // An entity counts as new until an Id is assigned.
            get { return !this.Id.HasValue; }
        }
        #endregion

        #region IIdentifiable implementation

        /// <summary>
        /// Informational property that returns a string representation of the entity.
        /// </summary>
        public string PrintableIdentifier
        {
            get { return "RoleRightMetadata:" + this.Id.SafeToString("null"); }
        }

        /// <summary>
        /// Primary Key (PK) that identifies the entity, in an auto-incremental fashion.
        /// </summary>
        public long? Id { get; set; }
        #endregion

        /// <summary>
        /// Role id that has been set a new right.
        /// </summary>
        public long? RoleId { get; set; }

        /// <summary>
        /// For dynamic Metadata collection types only : the id from the table MetadataType.
        /// </summary>
        public long? MetadataTypeId { get; set; }

        /// <summary>
        /// Id from the table FieldCategory on which the right access will be given. 
        /// </summary>
        public long? FieldCategoryId { get; set; }

        /// <summary>
        /// Is the role allowed to read the matadata. 
        /// </summary>
        public bool AllowRead { get; set; }

        /// <summary>
        /// Is the role allowed to delete the metadata. 
        /// </summary>
        public bool AllowDelete { get; set; }

        /// <summary>
        /// Is the role allowed to edit the matadata. 
        /// </summary>
        public bool AllowEdition { get; set; }

        /// <summary>
        /// Is the role allowedy to edit levelated fields in the metadata. 
        /// </summary>
        public bool AllowExtendedEdition { get; set; }
        #region Validation

        /// <summary>
        /// Model validation of the element : this may be used to verify other errors before saving.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // This throws only on enumeration. None of the nullable ids is required, and any
            // combination of Allow flags passes.
            if (modelAnomalyFactory == null) throw new NullReferenceException("modelAnomalyFactory");
            yield break;
        }

        /// <summary>
        /// Check if the current entity's field set is valid : the only check is done at the entity level, and relation do not play any role in assessing the result.
        /// </summary>
        public bool IsValid()
        {
            // Validate yields nothing, so this always returns true.
            var validationFactory = new SimpleEntityModelErrorFactory();
            return (!Validate(validationFactory).Any());
        }
        #endregion
    }
}
