// Comments of a metadata item (Common/Views/Metadata/_MetadataInstanceComments): the item's comments, read from
// UserComments/GetComments, drawn with the CommentsList template (Views/UserComments/_CommentsList) into the container.
// Its buttons open the commentForm template to write a new comment, a reply (under its comment) or an edit (in place
// of the comment), saved by UserComments/SaveComment; a comment is deleted by UserComments/UserCommentsDeletion once
// the container's confirm pop-in (data-confirm-dialog) is confirmed. Each answers its notices and the list is read again.
function loadComments(container, metadataId, forPortal) {
    var list = $(container);
    var reload = function () { loadComments(container, metadataId, forPortal); };
    $.get('/Common/UserComments/GetComments', { metadataId: metadataId, start: 0, count: 10, forPortal: !!forPortal }, function (model) {
        list.html(kendo.template($('#CommentsList').html())(model));
    });
    if (list.data('comment-actions')) {
        return;
    }
    list.data('comment-actions', true);

    var form = kendo.template($('#commentForm').html(), { useWithBlock: false });
    function openForm(place, comment) {
        list.find('.comment-form-action').parent().each(function () {
            $(this).html($(this).children('.comment-value-before-edit').html() || '');
        });
        place.html(form(comment));
        place.find('textarea').trigger('focus');
    }

    list.on('click', '.addComment', function () {
        var parent = $(this).attr('data-parent');
        openForm(parent ? list.find('.comment-form-container[data-parent="' + parent + '"] > .commment-form') : list.find('.commment-form').first(), undefined);
    });
    list.on('click', '.editComment', function () {
        var id = $(this).attr('data-id');
        var content = list.find('.comment-content[data-id="' + id + '"]');
        openForm(content, { id: id, BeforeEditHtml: content.html(), contentForEditing: content.closest('.comment-content-container').attr('data-contentforediting') });
    });
    list.on('click', '.comment-form-cancel', function () {
        var place = $(this).closest('.comment-form-action').parent();
        place.html(place.children('.comment-value-before-edit').html() || '');
    });
    list.on('click', '.comment-form-save', function () {
        var place = $(this).closest('.comment-form-action').parent();
        var parent = place.closest('.comment-form-container[data-parent]').attr('data-parent');
        $.post('/Common/UserComments/SaveComment', {
            Id: place.find('.comment-form-content').attr('data-id'),
            ParentId: parent,
            MetadataInstanceId: metadataId,
            Content: place.find('.comment-form-content-input').val()
        }, function (notifications) {
            loadNotification(notifications);
            reload();
        });
    });
    list.on('click', '.deleteComment', function () {
        list.data('comment-to-delete', $(this).attr('data-id'));
        showDialog(list.attr('data-confirm-dialog'));
    });
    list.on('confirm-delete', function () {
        $.post('/Common/UserComments/UserCommentsDeletion', { userCommentsId: [list.data('comment-to-delete')] }, function (notifications) {
            loadNotification(notifications);
            reload();
        });
    });
}
