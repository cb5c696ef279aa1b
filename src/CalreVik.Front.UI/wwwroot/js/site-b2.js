// Global functions that the pages' scripts of several areas call, beside those of site.js.

// Kendo's HTML encoding of a text, called by the grids' client templates.
function htmlEncode(value) {
    return kendo.htmlEncode(value);
}

// The grids' data source error handler (Events(e => e.Error("TelerikGridErrorHandler"))): a read that failed shows the
// error of its answer (the headings of the error page, or the first line of a text answer), else its status; a row the
// server refused shows the messages of its answer's Errors (by field).
function TelerikGridErrorHandler(e) {
    if (e.errors) {
        return kendo.alert(kendo.htmlEncode($.map(e.errors, function (value) { return value && value.errors || value; }).join('\n')));
    }
    var text = e.xhr && e.xhr.responseText || '';
    var message = !/^\s*</.test(text) ? text.split('\n')[0] : $(new DOMParser().parseFromString(text, 'text/html')).find('.text-danger')
        .map(function () { return $(this).text().trim(); }).get().join(' ');
    kendo.alert(kendo.htmlEncode(message || (e.xhr ? e.xhr.status + ' ' : '') + (e.errorThrown || e.status)));
}

// The links of a page's section menu (nav-a1, nav-a2, ...): the chosen one is marked, its section (#a1, ...) is
// reached by the link itself.
function scrollToNavAction(index) {
    $('.page-nav a').removeClass('active');
    $('#nav-a' + index).addClass('active');
}

// A wizard's buttons (previous, next, done, test...) of a step: enabled or disabled as the step's fields allow, and
// whether one of them is disabled.
function wizardButtons(wizardId, buttonNames, stepIndex) {
    return $(wizardId).find('[data-step="' + stepIndex + '"] [data-button]').filter(function () {
        return buttonNames.indexOf($(this).attr('data-button')) >= 0;
    });
}

function makeDisableEnableBtnAndStep(wizardId, buttonNames, stepIndex, enable) {
    wizardButtons(wizardId, buttonNames, stepIndex).prop('disabled', !enable);
}

function getAllowStateForSpecificButton(wizardId, buttonName, stepIndex) {
    return wizardButtons(wizardId, [buttonName], stepIndex).is(':disabled');
}

// The metadata page of an existing item: its associations (the association block of Association/GetAssociationForMetadata,
// the URL the association pages read it again from) under its fields.
$(function () {
    var form = $('#save-metadata-instance');
    var id = form.find('input[name=Id]').val();
    if (!form.length || !id || typeof associationInstanceManagementUrlAction === 'undefined') {
        return;
    }

    var block = $('<div id="associationsContainer"></div>').insertAfter(form);
    $.get(associationInstanceManagementUrlAction.UrlActionGetAssociationForMetadata, { metadataInstanceId: id }, function (html) {
        block.html(html);
    });
});

// The association grids of that block: after links are deleted from one, the tab holding the block shows its indicator
// (tabstrip-item-indicator) while a grid still lists a linked item.
var associationInstanceManagement = {
    generateTabstripIndicator: function () {
        var block = $('#associationsContainer');
        var tab = $('[aria-controls="' + block.closest('.k-tabstrip-content').attr('id') + '"]');
        tab.find('.tabstrip-item-indicator').toggle(block.find('.k-grid tbody tr').length > 0);
    }
};
