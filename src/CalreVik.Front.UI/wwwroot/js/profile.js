// Profile pop-in (Common/ProfileUser/GetProfile, opened by profileUser.displayProfileUser): its forms post in place and
// the actions' answers are shown there, its identity links (password, picture) open their form in the pop-in.

// Answer of a profile action: notifications (a list, or one under Notification) or the model state's field errors.
function showProfileUserResult(form, result) {
    if ($.isArray(result)) {
        loadNotification(result);
    } else if (result.Notification) {
        form.find('[data-valmsg-summary]').empty();
        loadNotification([result.Notification]);
    } else if (result.ModelState) {
        var errors = $.map(result.ModelState, function (entry) {
            return $.map(entry.Errors || [], function (error) { return error.ErrorMessage; });
        });
        form.find('[data-valmsg-summary]').html($('<ul>').append($.map(errors, function (error) { return $('<li>').text(error); })));
    }
}

$(document).on('submit', '#profileUserPopin form', function (e) {
    e.preventDefault();
    var form = $(this);
    fetch(this.action, { method: 'POST', body: new FormData(this), credentials: 'same-origin' }).then(function (response) {
        if (response.redirected) {
            // The rights and the time zone apply to the whole navigation: the action sends the user to his start page.
            location.href = response.url;
            return;
        }
        response.json().then(function (result) { showProfileUserResult(form, result); });
    });
});

$(document).on('click', '#profileUserPopin #identityUser a[href]', function (e) {
    e.preventDefault();
    // The picture's form opens in its window.
    var window = $('#' + $(this).data('window')).data('kendoWindow');
    if (window) {
        window.refresh({ url: $(this).attr('href'), iframe: false });
        window.center().open();
        return;
    }
    var container = $('#profileUserAction');
    if (!container.length) {
        container = $('<div id="profileUserAction"></div>').insertAfter($(this).parent().find('a[href]').last());
    }
    container.load(this.href);
});

// The picture's upload (Kendo's Upload, which Kendo UI Core lacks): the chosen file is previewed by the form's onSelect
// and sent to the upload's save action, whose empty JSON answer is a success (onSuccess) and any text an error (onError).
$(document).on('change', '#ChangePictureWindow input.k-upload[data-save-url]', function () {
    var file = this.files[0];
    if (!file) {
        return;
    }
    onSelect({ files: [{ name: file.name, rawFile: file }] });
    var body = new FormData();
    body.append(this.name, file);
    $.ajax({ url: $(this).data('save-url'), type: 'POST', data: body, processData: false, contentType: false, dataType: 'text' })
        .done(function (text, status, xhr) {
            try {
                JSON.parse(text || '{}');
            } catch (error) {
                onError({ XMLHttpRequest: xhr });
                return;
            }
            onSuccess({});
        })
        .fail(function (xhr) { onError({ XMLHttpRequest: xhr }); });
});
