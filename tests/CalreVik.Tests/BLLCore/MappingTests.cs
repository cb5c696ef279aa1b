/*
 * Maps database records to business entities and back with the mappers in DALToBLL. The tests
 * cover a metadata type, that type used as a field owner, the refusal to write back a type with no
 * category, and a comment with its parent and deletion. The mappers get null for every constructor
 * argument, so these paths must work without them.
 */
using System;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Model;
using Xunit;

namespace CalreVik.Tests.BLLCore
{
    public class MappingTests
    {
        /// <summary>
        /// The values differ from each other (id 12, category 3, order 4), so an assertion cannot
        /// pass by reading the wrong property.
        /// </summary>
        private static MetadataTypesRecord TableType() => new MetadataTypesRecord
        {
            MetadataTypeId = 12,
            MetadataCategoryId = 3,
            InternalName = "Table",
            InternalDescription = "A database table",
            Color = "#00ff00",
            IsVisible = true,
            UsedForAiSearch = true,
            DisplayOrder = 4,
        };

        [Fact]
        public void A_metadata_type_row_survives_a_round_trip_through_its_mapper()
        {
            var mapper = new MetadataTypesRecordDALToBLLMapper(null, null);

            var metadataType = mapper.Map(TableType());
            var back = mapper.ReverseMap(metadataType);

            // Map puts the record's MetadataTypeId into the entity's Id.
            Assert.Equal(12, metadataType.Id);
            Assert.Equal("Table", metadataType.InternalName);
            Assert.Equal(12, back.MetadataTypeId);
            Assert.Equal(3, back.MetadataCategoryId);
            Assert.Equal("Table", back.InternalName);
            Assert.Equal("A database table", back.InternalDescription);
            Assert.Equal("#00ff00", back.Color);
            Assert.True(back.UsedForAiSearch);
            Assert.Equal(4, back.DisplayOrder);
        }

        [Fact]
        public void A_metadata_type_is_the_field_owner_of_its_own_kind()
        {
            var metadataType = new MetadataTypesRecordDALToBLLMapper(null, null).Map(TableType());

            // A metadata type can be used wherever a FieldAssociableElement is expected, with its
            // own id and internal name.
            FieldAssociableElement owner = metadataType;

            Assert.True(owner.IsType(FieldAssociableElementTypes.MetadataType));
            Assert.Equal(12, owner.ElementId);
            Assert.Equal("Table", owner.ElementInternalName);
        }

        [Fact]
        public void A_metadata_type_without_category_cannot_be_written_back()
        {
            var mapper = new MetadataTypesRecordDALToBLLMapper(null, null);
            var metadataType = mapper.Map(TableType());
            // The entity accepts a null category, but ReverseMap throws InvalidOperationException
            // instead of producing a record without one.
            metadataType.MetadataCategoryId = null;

            Assert.Throws<InvalidOperationException>(() => mapper.ReverseMap(metadataType));
        }

        [Fact]
        public void A_comment_row_maps_to_a_user_comment_and_back_with_its_thread_and_deletion()
        {
            var mapper = new MetadataCommentRecordDALToBLLMapper(null, null);
            var record = new MetadataCommentsRecord
            {
                MetadataCommentId = 7, MetadataCommentParentId = 3, MetadataId = 40, Content = "Looks fine",
                CreationTime = new DateTime(2026, 1, 2), CreationUserId = 9, DeleteTime = new DateTime(2026, 1, 3), DeleteUserId = 9, DeletionId = 15,
            };

            var comment = mapper.Map(record);
            var back = mapper.ReverseMap(comment);

            Assert.True(comment.IsDeleted);
            Assert.True(comment.CanBeRecovered);
            Assert.Equal(3, back.MetadataCommentParentId);
            Assert.Equal("Looks fine", back.Content);
            // The creation time comes back unchanged through Map and ReverseMap.
            Assert.Equal(new DateTime(2026, 1, 2), back.CreationTime);
            Assert.Equal(15, back.DeletionId);
        }
    }
}
