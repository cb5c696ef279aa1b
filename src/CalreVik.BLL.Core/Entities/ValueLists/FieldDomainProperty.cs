/*
 * Links one field to an optional domain and a value list by id, and resolves the related objects
 * through injected services each time they are read. The navigation properties cache nothing, so
 * every access goes back to the services. MetadataType and AssociationDefinition each make two
 * calls: first they ask the field service for an id, then they load the object by that id.
 * Validation reports one error when ValueListId is unset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.ValueLists
{
	[DebuggerDisplay("Id Id={Id}")]
	public class FieldDomainProperty : IIdentifiable, IValidatable
	{
		private readonly IFieldService _fieldService;
		private readonly IMetadataTypeService _metadataTypeService;
		private readonly IDomainService _domainService;
		private readonly IAssociationDefinitionService _associationDefinitionService;

		/// <summary>
		/// All four services are required. A null argument throws ArgumentNullException here, at
		/// construction, rather than on the first property read.
		/// </summary>
		public FieldDomainProperty(IFieldService fieldService, IMetadataTypeService metadataTypeService, IDomainService domainService, IAssociationDefinitionService associationDefinitionService)
		{
			_fieldService = fieldService ?? throw new ArgumentNullException(nameof(fieldService));
			_metadataTypeService = metadataTypeService ?? throw new ArgumentNullException(nameof(metadataTypeService));
			_domainService = domainService ?? throw new ArgumentNullException(nameof(domainService));
			_associationDefinitionService = associationDefinitionService ?? throw new ArgumentNullException(nameof(associationDefinitionService));
		}
		
		/// <summary>
		/// The entity counts as new until an Id is assigned. Only a missing value matters, so an Id
		/// of zero is not new.
		/// </summary>
		public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => $"{GetType().Name}:{Id.SafeToString()}";

        #region Members 

        public long? Id { get; set; }
		public long FieldId { get; set; }
		public long? DomainId { get; set; }
		public long? ValueListId { get; set; }

		public Meta.MetadataType MetadataType
		{
			get
			{
				// A null id from the field service means the field has no metadata type, and null
				// is returned without calling the metadata type service.
				var metadataTypeId = _fieldService.GetMetadataTypeIdByField(FieldId);
				return metadataTypeId == null ? null : _metadataTypeService.GetById(metadataTypeId.Value);
			}
		}
		public Associations.AssociationDefinition AssociationDefinition
		{
			get
			{
				// The same two-step lookup as MetadataType: a null association id short-circuits
				// to null.
				var associationDefinitionId = _fieldService.GetAssociationDefinitionIdByField(FieldId);
				return associationDefinitionId == null ? null : _associationDefinitionService.GetById(associationDefinitionId.Value);
			}
		}
		/// <summary>
		/// FieldId is not nullable, so this always queries the field service.
		/// </summary>
		public Meta.Field Field => _fieldService.GetById(FieldId);
		public Domains.Domain Domain => DomainId == null ? null : _domainService.GetById(DomainId.Value);

		#endregion

		#region IValidatable
		/// <summary>
		/// Validate is an iterator, so the null check on the factory runs only when the result is
		/// enumerated, not when Validate is called.
		/// </summary>
		public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null) throw new NullReferenceException(nameof(modelAnomalyFactory));

            if (!ValueListId.HasValue)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Empty, nameof(this.ValueListId));
            }
        }

        /// <summary>
        /// Any() stops enumerating at the first error yielded, so the result is false as soon as
        /// ValueListId is found missing.
        /// </summary>
        public bool IsValid()
        {
            var anomalyFactory = new ModelValidation.SimpleEntityModelErrorFactory(); //Dumb model error factory used to find one anomaly, because is enough to conclude that object is not valid
            var anomalies = Validate(anomalyFactory);
            return !anomalies.Any();
        }
        #endregion
	}
}
