/*
 * Converts a synonym domain object to its transfer object and back. Map and ReverseMap each create
 * an empty target and pass it to MapToInstance or ReverseMapToInstance, which copy the fields one
 * by one. Those two methods can also fill a target the caller already holds. The translation
 * provider is kept only to construct new Synonym objects in ReverseMap.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    /// <summary>
    /// Copies a synonym, with its values, applied flag and audit fields, to and from its transfer
    /// object.
    /// </summary>
    public class SynonymBLLToDTOMapper : BaseMapper<Synonym, SynonymDTO>
    {
        #region Fields

        /// <summary>
        /// The copy methods never read this; ReverseMap passes it to each Synonym it creates.
        /// </summary>
        readonly IEntityTranslationProvider _entityTranslationProvider;

        #endregion

        #region Constructors

        public SynonymBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        #endregion

        #region Methods

        public override SynonymDTO Map(Synonym source)
        {
            SynonymDTO target = new SynonymDTO();
            this.MapToInstance(source, target);
            return target;
        }

        public override Synonym ReverseMap(SynonymDTO source)
        {
            // Synonym takes the provider at construction, so the target is built here before its
            // fields are filled.
            Synonym target = new Synonym(_entityTranslationProvider);
            this.ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Overwrites each field named below on an existing target; any other field of the target
        /// is left as it was.
        /// </summary>
        public override void MapToInstance(Synonym source, SynonymDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            // Values is assigned as it stands. No copy is made here in either direction.
            target.Values = source.Values;
            target.Applied = source.Applied;
            target.CreationTime = source.CreationTime;
            // CreationUserId is nullable on both sides, so a synonym with no creator maps to null.
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(SynonymDTO source, Synonym target)
        {
            target.Id = source.Id;
            // Name and description go in together through one SetInternalFields call, while
            // MapToInstance reads them back as plain properties.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
            target.Values = source.Values;
            target.Applied = source.Applied;            
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        #endregion
    }
}
