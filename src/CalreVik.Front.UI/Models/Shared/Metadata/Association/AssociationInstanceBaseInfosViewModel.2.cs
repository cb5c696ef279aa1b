using System.Diagnostics.CodeAnalysis;
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association
{
    /// <summary>
    /// An abstract class to implement common properties of AssociationInstanceViewModels
    /// </summary>
    public abstract class AssociationInstanceBaseInfosViewModel
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>
        /// The Id.
        /// </value>
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets a label indicating if the entity is new (Id == null).
        /// </summary>
        /// <value>
        /// A label indicating if the entity is new (Id == null).
        /// </value>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// Gets or sets the association definition id.
        /// </summary>
        /// <value>
        /// The association definition id.
        /// </value>
        public long? AssociationDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the association definition label.
        /// </summary>
        /// <value>
        /// The association definition label.
        /// </value>
        public string AssociationDefinitionLabel { get; set; }

        /// <summary>
        /// Gets or sets the main label.
        /// </summary>
        /// <value>
        /// The main label.
        /// </value>
        public string MainLabel { get; set; }

        /// <summary>
        /// Maps arbitrary data into the object's properties.
        /// Subclasses are expected to perform specialized mapping and then call this method.
        /// </summary>
        /// <param name="associationInstance">The instance containing the data to map into properties.</param>
        [ExcludeFromCodeCoverage] // This is an internal that is (and must be) perfectly described in the subclasses' unit tests.
        protected virtual void InnerLoad(AssociationInstance associationInstance)
        {
            // Overrides that extend this must call it, as the summary says; AssociationDefinition
            // has to be loaded on the instance, or reading its label throws.
            Id = associationInstance.Id;
            AssociationDefinitionId = associationInstance.AssociationDefinitionId;
            AssociationDefinitionLabel = associationInstance.AssociationDefinition.GetLabel();
            MainLabel = associationInstance.GetMainLabel();
        }
    }
}
