// Functions that the pages of the Import area call.

// The fields of a connection step (or pop-in) that must be filled (marked required): true while one of them is empty.
function hasMandatoryFieldEmptyForStep(containerId) {
    return $(containerId).find('[required]').filter(function () { return !$(this).val(); }).length > 0;
}

// The ids of the rows selected in a grid, separated by commas (as the schedules' actions read them).
function getElementsSelectedInGridAsString(gridId) {
    return getElementsSelectedInGrid(gridId).join(',');
}

// The database selectors of the schedule's discovery tree (beside its universes) keep within the tree's width.
function resizeAllDBSelectorBOForTreeView() {
    $('#DiscoverElement .databaseSpan').css('max-width', $('#DiscoverElement').width());
}

// The schedule page's save button (shown once the elements to import are discovered) posts the schedule form: a CSV
// schedule's answer is the page to show, another schedule's answer names it (UrlToRedirect).
$(document).on('click', '#saveScheduleSettings:not(.disableBtn)', function () {
    var form = $('form.saveForm');
    if (form.find('[name=ScheduleTechnologyCategory]').val() === 'Csv') {
        form.submit();
        return;
    }
    $.post(form.attr('action'), form.serialize(), function (data) {
        window.location.href = data.UrlToRedirect;
    });
});
