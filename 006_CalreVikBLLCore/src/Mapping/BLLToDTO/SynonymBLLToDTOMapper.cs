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
            Synonym target = new Synonym(_entityTranslationProvider);
            this.ReverseMapToInstance(source, target);
            return target;
        }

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
            // Reading Value throws when the creator id is absent, so a synonym must have a creator
            // in order to map out.
            target.CreationUserId = source.CreationUserId.Value;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(SynonymDTO source, Synonym target)
        {
            target.Id = source.Id;
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
            target.Values = source.Values;
            target.Applied = source.Applied;            
            target.CreationTime = source.CreationTime;
            // The same rule holds in reverse: a transfer object with no CreationUserId throws here
            // rather than producing a synonym without a creator.
            target.CreationUserId = source.CreationUserId.Value;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        #endregion
    }
}
