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
    /// This object summarizes a feature that was set to a rolein the application. Such features could be Form fields, UI components or Services, and only mandatory 
    /// to implement a dynamic security enforcement at runtime. 
    /// This entity cannot be added with the dynamic properties, since all cominaisons are used at runtime to get access rights to application services.
    /// </summary>
    [DebuggerDisplay("RoleRightFeature Id={Id}")]
    public class RoleRightFeature : IIdentifiable, IValidatable
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public RoleRightFeature()
            : base()
        { }

        /// <summary>
        /// Constructor overloading
        /// </summary>
        public RoleRightFeature(long roleId, long applicationFeatureId)
            : base()
        {
            // The two ids are non-nullable, so the default constructor leaves both at 0.
            this.RoleId = roleId;
            this.ApplicationFeatureId = applicationFeatureId;
        }
        #endregion 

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
            get { return "RoleRightFeature:" + this.Id.SafeToString("null"); }
        }

        /// <summary>
        /// Primary Key (PK) that identifies the entity, in an auto-incremental fashion.
        /// </summary>
        public long? Id { get; set; }
        #endregion

        /// <summary>
        /// Feature Id from the table ApplicationFeature
        /// </summary>
        public long ApplicationFeatureId { get; set; }


        /// <summary>
        /// ID of the Role
        /// </summary>
        public long RoleId { get; set; }
        #region Validation

        /// <summary>
        /// Model validation of the element : this may be used to verify other errors before saving.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // This throws only on enumeration. No field rule follows, so a zero RoleId or
            // ApplicationFeatureId still passes.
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
