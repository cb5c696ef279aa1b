/*
 * Collects the creation, update, association, comment and sub-metadata timestamps of one metadata
 * item and reduces them to a single latest activity time.
 */
using System;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Services.Meta.Subscription
{
    public class MetadataLastUpdateTimesModel
    {
        public long      MetadataId                       { get; set; }
        public DateTime? MetadataCreationTime             { get; set; }
        public DateTime? MetadataUpdateTime               { get; set; }
        public DateTime? LastAssociationAddedDateTime     { get; set; }
        public DateTime? LastCommentAddedDateTime         { get; set; }
        public DateTime? LastSubMetadataUpdateDateTime    { get; set; }
        public DateTime? LastSubMetadataCommentAddedDateTime { get; set; }

        /// <summary>
        /// Decided only by whether an association-added time is present; the two sub-metadata
        /// timestamps are not consulted.
        /// </summary>
        public bool HasSubMetadata => LastAssociationAddedDateTime.HasValue;

        /// <summary>
        /// Hands all six timestamps, each of which may be null, to DateTimeTools.Max, so the result
        /// reflects whichever recorded activity came last.
        /// </summary>
        public DateTime? GetLastUpdateTime() => DateTimeTools.Max(MetadataCreationTime, 
                                                                  MetadataUpdateTime, 
                                                                  LastAssociationAddedDateTime, 
                                                                  LastCommentAddedDateTime, 
                                                                  LastSubMetadataUpdateDateTime, 
                                                                  LastSubMetadataCommentAddedDateTime);
    }
}
