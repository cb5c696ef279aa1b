// Profile pop-in (Common/ProfileUser/GetProfile, opened by profileUser.displayProfileUser): its forms post in place and
// the actions' answers are shown there, its identity links (password, picture) open their form in the pop-in.

// Answer of a profile action: notifications (a list, or one under Notification) or the model state's field errors.
function showProfileUserResult(form, result) {
    if ($.isArray(result)) {
        loadNotification(result);
    } else if (result.Notification) {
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
    var container = $('#profileUserAction');
    if (!container.length) {
        container = $('<div id="profileUserAction"></div>').insertAfter($(this).parent().find('a[href]').last());
    }
    container.load(this.href);
});
