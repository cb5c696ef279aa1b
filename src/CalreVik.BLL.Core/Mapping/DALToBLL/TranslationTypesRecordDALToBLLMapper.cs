/*
 * Converts translation type records into TranslationType entities and back. The type has only an
 * id, internal name, description and display order, with no lookups or audit stamping. Map and
 * ReverseMap create a blank target and delegate to the matching instance method.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Mapper for DAL -> BLL conversion of <see cref="TranslationTypesRecord"/>
    /// </summary>
    public class TranslationTypesRecordDALToBLLMapper : BaseMapper<TranslationTypesRecord, TranslationType>
    {
        /// <inheritdoc/>
        public override TranslationType Map(TranslationTypesRecord source)
        {
            var target = new TranslationType();
            MapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override TranslationTypesRecord ReverseMap(TranslationType source)
        {
            var target = new TranslationTypesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override void MapToInstance(TranslationTypesRecord source, TranslationType target)
        {
            target.Id = source.TranslationTypeId;
            // The internal name and description are set together through SetInternalFields,
            // whereas the reverse path copies them as separate properties.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }

        /// <inheritdoc/>
        public override void ReverseMapToInstance(TranslationType source, TranslationTypesRecord target)
        {
            // The type id is written only when the entity has one; otherwise the record keeps its
            // default key.
            if (source.Id.HasValue)
            {
                target.TranslationTypeId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
