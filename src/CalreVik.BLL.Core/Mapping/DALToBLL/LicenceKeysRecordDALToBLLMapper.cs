/*
 * Converts licence key rows to LicenceKey entities and back, pairing each key with its module id.
 */
using CalreVik.BLL.Core.Entities.Licence;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps LicenceKeysRecord rows to LicenceKey entities and back.
    /// </summary>
    public class LicenceKeysRecordDALToBLLMapper : BaseMapper<LicenceKeysRecord, LicenceKey>
    {

        public override LicenceKey Map(LicenceKeysRecord source)
        {
            var target = new LicenceKey();
            MapToInstance(source, target);
            return target;
        }

        public override LicenceKeysRecord ReverseMap(LicenceKey source)
        {
            var target = new LicenceKeysRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(LicenceKeysRecord source, LicenceKey target)
        {
            // The row's KeyId becomes the entity's Id.
            target.Id = source.KeyId;
            target.Key = source.Key;
            target.ModuleId = source.ModuleId;
        }

        public override void ReverseMapToInstance(LicenceKey source, LicenceKeysRecord target)
        {
            // Key copied only for a saved entity; otherwise the record keeps its current KeyId.
            if (source.Id.HasValue)
            {
                target.KeyId = source.Id.Value;
            }

            target.Key = source.Key;
            // ModuleId must be set on the entity. A null makes Value throw
            // InvalidOperationException, leaving KeyId and Key already written.
            target.ModuleId = source.ModuleId.Value;
        }
    }
}
