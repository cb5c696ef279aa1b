/*
 * Carries the fields posted when answering a comment in a popup; only ParentId is non-nullable.
 */
using System;

namespace CalreVik.Front.UI.Areas.Organization.Models.UserComments
{
    public class UserCommentsAnswerInPopinModel
    {
        public long ParentId { get; set; }
        public Nullable<long> AssociationId { get; set; }
        public Nullable<long> MetadataInstanceId { get; set; }
        public string Content { get; set; }
    }
}
