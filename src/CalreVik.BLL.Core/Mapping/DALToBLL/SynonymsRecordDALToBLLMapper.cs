/*
 * Converts synonym records from the data layer into Synonym entities and back, and stamps audit
 * fields when an entity is turned into a record. Map and ReverseMap each create an empty target
 * and hand it to MapToInstance or ReverseMapToInstance, which copy the fields. The reverse
 * direction also writes creation and update stamps back onto the source entity, so after saving,
 * the caller's entity holds the same audit values as the record.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Mapper for DAL -> BLL conversion of <see cref="SynonymsRecord"/>
    /// </summary>
    public class SynonymsRecordDALToBLLMapper : BaseMapper<SynonymsRecord, Synonym>
    {
        /// <summary>
        /// Passed into every Synonym built by Map; the record's fields are copied after
        /// construction.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        /// <summary>
        /// Resolved from the static container on the first read of Value, so Map never touches the
        /// container and only the reverse path does; Lazy&lt;T&gt; by default runs the factory once
        /// even under concurrent first access.
        /// </summary>
        private readonly Lazy<IActingUserManager> _actingUserManager;

        public SynonymsRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;

            _actingUserManager = new Lazy<IActingUserManager>(() => DependencyLocator.Container.Resolve<IActingUserManager>());
        }

        /// <inheritdoc/>
        public override Synonym Map(SynonymsRecord source)
        {
            var target = new Synonym(_entityTranslationProvider);
            MapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override SynonymsRecord ReverseMap(Synonym source)
        {
            var target = new SynonymsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override void MapToInstance(SynonymsRecord source, Synonym target)
        {
            target.Id = source.SynonymId;
            // Name and description go through SetInternalFields together rather than as two
            // property sets; the reverse path reads them back as plain properties.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
            target.Applied = source.Applied;
            target.Values = source.Values;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        /// <inheritdoc/>
        public override void ReverseMapToInstance(Synonym source, SynonymsRecord target)
        {
            // A new entity has no Id, so the record keeps its default key and the data layer is
            // left to assign one.
            if (source.Id.HasValue)
            {
                target.SynonymId = source.Id.Value;
            }


            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.Applied = source.Applied;
            target.Values = source.Values;

            #region Modification

            // The chained assignment stamps both objects: an entity with no CreationTime gets the
            // current UTC time on itself and on the record, while an existing creation time is
            // carried over unchanged.
            source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;

            // The acting user is looked up only when the entity has no creator yet; the result is
            // stored back on the entity before the record copy below.
            source.CreationUserId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(false);
            // If neither the entity nor the acting user lookup supplies a creator, GetValueOrThrow
            // is reached with this message instead of a null creator being written.
            target.CreationUserId = source.CreationUserId.GetValueOrThrow("Unable to resolve acting user");

            // For an entity that reports IsNew, the update fields on the record are not assigned
            // here at all.
            if (!source.IsNew)
            {
                // No DeleteUserId means the entity is not marked deleted, so this save counts as
                // an update.
                if (!source.DeleteUserId.HasValue)
                {
                    // With an Id, both objects get the current UTC time; without one, both are
                    // reset to null, so an unsaved entity never carries an update stamp.
                    target.UpdateTime = source.UpdateTime = source.Id.HasValue ? DateTime.UtcNow : (DateTime?)null;

                    target.UpdateUserId = source.UpdateUserId = source.Id.HasValue ? _actingUserManager.Value.GetCurrentlyActingUserId(true) : (long?)null;
                }
                else
                {
                    // A deleted entity keeps its last update stamp, so marking it deleted does not
                    // also record it as updated.
                    target.UpdateTime = source.UpdateTime;
                    target.UpdateUserId = source.UpdateUserId;
                }
            }

            #endregion

            #region Deletion

            // Deletion fields are copied as they are, with no stamping, so the caller must set
            // DeleteTime and DeleteUserId itself.
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;

            #endregion
        }
    }
}
