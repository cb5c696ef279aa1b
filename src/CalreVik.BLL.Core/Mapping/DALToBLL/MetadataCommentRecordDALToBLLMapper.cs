/*
 * Converts metadata comment rows to UserComment entities and back: parent comment, metadata and
 * association ids, content, and the creation, update and deletion stamps. Entities built by Map
 * carry the injected type and instance services. The reverse direction fills a missing creation
 * time and requires a creation user.
 */
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps MetadataCommentsRecord rows to UserComment entities and back.
    /// </summary>
    public class MetadataCommentRecordDALToBLLMapper : BaseMapper<MetadataCommentsRecord, UserComment>
    {
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataInstanceService _metadataInstanceService;

        public MetadataCommentRecordDALToBLLMapper(IMetadataTypeService metadataTypeService, IMetadataInstanceService metadataInstanceService)
        {
            _metadataTypeService = metadataTypeService;
            _metadataInstanceService = metadataInstanceService;
        }

        public override UserComment Map(MetadataCommentsRecord source)
        {
            // Both services go into each new comment; MapToInstance on an existing comment leaves
            // its services as they were.
            var target = new UserComment(_metadataTypeService, _metadataInstanceService);
            MapToInstance(source, target);
            return target;
        }

        public override MetadataCommentsRecord ReverseMap(UserComment source)
        {
            var target = new MetadataCommentsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(MetadataCommentsRecord source, UserComment target)
        {
            target.Id = source.MetadataCommentId;
            target.MetadataCommentParentId = source.MetadataCommentParentId;
            target.MetadataId = source.MetadataId;
            target.AssociationId = source.AssociationId;
            target.Content = source.Content;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }

        public override void ReverseMapToInstance(UserComment source, MetadataCommentsRecord target)
        {
            // Key copied only for a saved comment; an unsaved one leaves MetadataCommentId at the
            // record's current value.
            if (source.Id.HasValue)
            {
                target.MetadataCommentId = source.Id.Value;
            }

            target.MetadataCommentParentId = source.MetadataCommentParentId;
            target.MetadataId = source.MetadataId;
            target.AssociationId = source.AssociationId;
            target.Content = source.Content;
            // A missing creation time becomes the current UTC time on the record only. The entity
            // keeps null, so two ReverseMap calls on it produce different stamps.
            target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
            // CreationUserId is required. A null throws InvalidOperationException and leaves the
            // record partly filled.
            target.CreationUserId = source.CreationUserId.Value;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            // Deletion stamps and DeletionId pass through unchanged; this mapper sets no deletion
            // state itself.
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }
    }
}
