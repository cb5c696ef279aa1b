// Comments of a metadata item (Common/Views/Metadata/_MetadataInstanceComments): the item's comments, read from
// UserComments/GetComments, drawn with the CommentsList template (Views/UserComments/_CommentsList) into the container.
function loadComments(container, metadataId, forPortal) {
    $.get('/Common/UserComments/GetComments', { metadataId: metadataId, start: 0, count: 10, forPortal: !!forPortal }, function (model) {
        $(container).html(kendo.template($('#CommentsList').html())(model));
    });
}
