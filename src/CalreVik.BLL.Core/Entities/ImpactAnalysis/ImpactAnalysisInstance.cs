/*
 * A stored impact analysis tied to a metadata instance, with its diagram content kept as a JSON
 * string plus creation, update and deletion stamps. ContentData and MetadataInstance are computed
 * on every read: the first by deserializing ContentDataJson, the second by a lookup through the
 * injected metadata service. MarkForDeletion implements logical deletion by stamping DeleteTime
 * and DeleteUserId and raising DeleteAtNextSave for the save step to act on. Validate requires
 * only MetadataInstanceId.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.ImpactAnalysis
{
    [DebuggerDisplay("ImpactAnalysisDiagram Id={Id}")]
    public class ImpactAnalysisInstance : IIdentifiable, ILogicalDelete
    {
        #region DI

        private readonly IMetadataInstanceService _metadataInstanceService;

        public ImpactAnalysisInstance(IMetadataInstanceService metadataInstanceService)
        {
            _metadataInstanceService = metadataInstanceService;
        }

        #endregion //DI

        #region Properties

        public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => "ImpactAnalysisInstance:" + Id.SafeToString();

        /// <summary>
        /// Each access deserializes again and returns a new object. Edits to that object are not
        /// written back to ContentDataJson. A null or empty string gives null.
        /// </summary>
        public ImpactAnalysisContentData ContentData => string.IsNullOrEmpty(ContentDataJson) ? null : JsonConvert.DeserializeObject<ImpactAnalysisContentData>(ContentDataJson);

        #endregion //Properties

        #region ILogicalDelete implementation

        public bool DeleteAtNextSave { get; internal set; }
        /// <summary>
        /// Deletion state is derived only from DeleteTime being set.
        /// </summary>
        public bool IsDeleted => DeleteTime.HasValue;

        /// <summary>
        /// The checks run in order: a non-null deletionId throws NotImplementedException, an
        /// already flagged entity returns quietly, an already deleted one throws, and an unsaved
        /// one throws. Only then are the stamps set.
        /// </summary>
        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            if (deletionId != null)
            {
                throw new NotImplementedException("The ImpactAnalysisInstance entity does not support deletions");
            }

            // Repeated calls before saving are no-ops, so the first call's user and time are kept.
            if (DeleteAtNextSave)
            {
                return;
            }

            // An entity loaded with DeleteTime already set cannot be marked again. The attempt is
            // traced and then thrown.
            if (IsDeleted)
            {
                Logger.Trace("ImpactAnalysisInstance with Id " + Id + " : unable to delete an entity already deleted");
                throw new InvalidOperationException("ImpactAnalysisInstance with Id " + Id + " : unable to delete an entity already deleted");
            }

            // An entity without an Id has nothing stored to delete.
            if (IsNew)
            {
                throw new InvalidOperationException("ImpactAnalysisInstance : unable to delete an entity with PK = null");
            }

            // The deletion time is stored in UTC.
            DeleteTime = DateTime.UtcNow;
            DeleteUserId = deleteUserId;

            DeleteAtNextSave = true;
        }

        #endregion //ILogicalDelete implementation

        #region Columns

        public long? Id { get; set; }
        public long? MetadataInstanceId { get; set; }
        public string Description { get; set; }

        #endregion //Columns

        #region Laziness properties

        /// <summary>
        /// Every read calls the metadata service. No call is made when the id is null.
        /// </summary>
        public MetadataInstance MetadataInstance => MetadataInstanceId.HasValue ? _metadataInstanceService.GetById(MetadataInstanceId.Value) : null;

        #endregion //Laziness properties

        #region Foreign key one/many

        #endregion //Foreign key one/many

        #region Foreign key many/one

        #endregion //Foreign key many/one

        #region Foreign key override

        public string ContentDataJson { get; set; }

        #endregion //Foreign key override

        #region Identification and delete information
        
        public long? CreationUserId { get; set; }
        public DateTime? CreationTime { get; set; }
        public long? UpdateUserId { get; set; }
        public DateTime? UpdateTime { get; set; }
        public long? DeleteUserId { get; set; }
        public DateTime? DeleteTime { get; set; }

        #endregion //Identification and delete information

        #region Business properties

        public bool IsPublished { get; set; }

        #endregion //Business properties

        #region Validations

        /// <summary>
        /// The factory null check runs only when enumeration starts, since this is an iterator.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }

            if (!MetadataInstanceId.HasValue)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredNotSet, nameof(MetadataInstanceId));
            }
        }

        /// <summary>
        /// Returns false exactly when MetadataInstanceId is missing.
        /// </summary>
        public bool IsValid()
        {
            var tmptyEntityModelErrorFactory = new SimpleEntityModelErrorFactory();
            return !Validate(tmptyEntityModelErrorFactory).Any();
        }

        #endregion //Validations

        private readonly static ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
