/*
 * Converts schedule technology rows to ScheduleTechnology entities and back. Map builds the entity
 * with the translation provider, then fills it through MapToInstance, while ReverseMap fills a
 * fresh record through ReverseMapToInstance. Every column is copied in both directions, and only
 * the key is conditional.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Maps ScheduleTechnologiesRecord rows to ScheduleTechnology entities and back.
    /// </summary>
    public class ScheduleTechnologiesDALToBLLMapper : BaseMapper<ScheduleTechnologiesRecord, ScheduleTechnology>
    {
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public ScheduleTechnologiesDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override ScheduleTechnology Map(ScheduleTechnologiesRecord source)
        {
            // The translation provider is injected into every entity this mapper creates, and
            // entities created elsewhere won't receive it from here.
            var target = new ScheduleTechnology(_entityTranslationProvider);
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleTechnologiesRecord ReverseMap(ScheduleTechnology source)
        {
            var target = new ScheduleTechnologiesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleTechnologiesRecord source, ScheduleTechnology target)
        {
            target.Id = source.ScheduleTechnologyId;
            // The internal name and description are set together through SetInternalFields, not
            // through property setters. The reverse direction reads them back as InternalName and
            // InternalDescription.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.JobInternalName = source.JobInternalName;
            target.CategoryInternalName = source.CategoryInternalName;
            target.DisplayOrder = source.DisplayOrder;
            target.DefaultScheduleAgentId = source.DefaultScheduleAgentId;
        }

        public override void ReverseMapToInstance(ScheduleTechnology source, ScheduleTechnologiesRecord target)
        {
            // A null Id leaves ScheduleTechnologyId at its default, which marks the record as not
            // yet stored. No nullable field is forced with .Value below, so this direction doesn't
            // throw on missing values.
            if (source.Id.HasValue)
            {
                target.ScheduleTechnologyId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.JobInternalName = source.JobInternalName;
            target.CategoryInternalName = source.CategoryInternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.DefaultScheduleAgentId = source.DefaultScheduleAgentId;
        }
    }
}
