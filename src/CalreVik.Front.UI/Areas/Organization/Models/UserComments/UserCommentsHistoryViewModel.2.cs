/*
 * Holds the metadata id and an optional comment filter id for the comments history.
 */
using System;

namespace CalreVik.Front.UI.Areas.Organization.Models.UserComments
{
    public class UserCommentsHistoryViewModel
    {
        public Nullable<long> MetadataId;
        public Nullable<long> CommentFilterId;
    }
}
