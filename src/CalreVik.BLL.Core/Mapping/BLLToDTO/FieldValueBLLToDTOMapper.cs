/*
 * Translates field values between the FieldValue entity and FieldValueDTO in both directions. It
 * copies the value, its full-text and indexing data, its links to metadata, association, schedule
 * execution and language, and its creation and deletion audit data. ReverseMap gives every entity
 * it builds the field service passed to the constructor, so all of them share that one instance.
 * Map and ReverseMap only create the target object and then hand off to the ...ToInstance methods.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class FieldValueBLLToDTOMapper : BaseMapper<Entities.Meta.FieldValue, FieldValueDTO>
    {
        /// <summary>
        /// Used only as a constructor argument for each new FieldValue that ReverseMap builds;
        /// property copying never reads it.
        /// </summary>
        private readonly IFieldService _fieldService;

        public FieldValueBLLToDTOMapper(IFieldService fieldService)
        {
            _fieldService = fieldService;
        }

        public override FieldValueDTO Map(Entities.Meta.FieldValue source)
        {
            var ret = new FieldValueDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Meta.FieldValue ReverseMap(FieldValueDTO source)
        {
            var ret = new Entities.Meta.FieldValue(_fieldService);
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        public override void MapToInstance(Entities.Meta.FieldValue source, FieldValueDTO target)
        {
            target.Id = source.Id;
            // FieldId is unwrapped with .Value here, while the reverse direction assigns it
            // directly. The entity must therefore already carry a field id; if it is null, this
            // line throws before the remaining properties are copied.
            target.FieldId = source.FieldId.Value;
            target.ScheduleExecutionId = source.ScheduleExecutionId;
            target.MetadataId = source.MetadataId;
            target.AssociationId = source.AssociationId;
            target.LanguageId = source.LanguageId;
            target.Value = source.Value;
            target.FullTextComputedValue = source.FullTextComputedValue;
            target.IsIndexed = source.IsIndexed;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }

        public override void ReverseMapToInstance(FieldValueDTO source, Entities.Meta.FieldValue target)
        {
            // Writes the same fourteen properties that MapToInstance reads, including the three
            // deletion fields, so each of them survives a round trip.
            target.Id = source.Id;
            target.FieldId = source.FieldId;
            target.ScheduleExecutionId = source.ScheduleExecutionId;
            target.MetadataId = source.MetadataId;
            target.AssociationId = source.AssociationId;
            target.LanguageId = source.LanguageId;
            target.Value = source.Value;
            target.FullTextComputedValue = source.FullTextComputedValue;
            target.IsIndexed = source.IsIndexed;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }
    }
}
