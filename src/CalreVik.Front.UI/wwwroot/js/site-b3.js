// Global functions that the pages' scripts of several page families call, beside those of site.js (loaded after it).

// Heights of the pages made of a tab strip whose tabs hold grids (and action buttons): as site.js's
// DefineTabstripWithGridHeight, the grids take the height left in the window.
function DefineTabstripWithGridAndActionBtnHeight() {
    defineHeightForGridScrollable();
}

// A grid's action button (a wrapped button, greyed by the class disableBtn) is usable only while rows of the grid are
// selected (checked in the grid's selection column, or marked selected).
function DisabledWrappedButtonGrid(grid, button) {
    var selected = $(grid).find('tbody tr.k-selected, tbody tr.k-state-selected, tbody input[type=checkbox]:checked').length;
    $(button).toggleClass('disableBtn', selected === 0);
}

// The grids' group panel (where a column's header is dropped to group the rows by it) is shown.
function enableGridGrouping() {
    $('.k-grid .k-grouping-header').show();
}

// The summary pop-in (the window #itemSummary of Views/Shared/Popins/_SummaryPopin) opens with the content of the url.
function openSummaryPopin(url, title, width, height) {
    var element = $('#itemSummary');
    if (!element.length) {
        element = $('<div id="itemSummary"></div>').appendTo('body');
    }
    var popin = element.data('kendoWindow') || element.kendoWindow({ modal: true, visible: false }).data('kendoWindow');
    popin.setOptions({ title: title || false, width: width, height: height });
    popin.refresh({ url: url });
    popin.center().open();
}

// The ids of the rows selected in a grid (its model's id, else the row's MetadataId or Id).
function getElementsSelectedInGrid(gridId) {
    var grid = $('#' + gridId).data('kendoGrid');
    return grid.select().toArray().map(function (row) {
        var item = grid.dataItem(row);
        return item.id !== undefined ? item.id : item.MetadataId !== undefined ? item.MetadataId : item.Id;
    });
}

// The filter of a grid's column offers the values that the action at the url answers, in a drop-down list.
function initializeDropDownListFilter(element, dataSourceUrl, textField, valueField) {
    $(element).kendoDropDownList({
        dataTextField: textField,
        dataValueField: valueField,
        optionLabel: '',
        dataSource: { transport: { read: { url: dataSourceUrl, dataType: 'json' } } }
    });
}

// The preview of a metadata item, shown in the preview column (#metadataPreviewCol) by showMetadataPreview, is hidden.
function hideMetadataPreview() {
    $('#metadataPreviewCol').hide().empty();
}

// A text put between single quotes (the search text of the export pop-in's parameters) keeps its quotes escaped.
function escapeSingleQuotes(text) {
    return String(text == null ? '' : text).replace(/'/g, "\\'");
}

// The text boxes that the Kendo stand-in renders (input.k-input.k-textbox) become the Kendo UI Core TextBox that the pages'
// scripts read with .data('kendoTextBox').
$(function () {
    $('input.k-input.k-textbox:not([data-role])').kendoTextBox();
});

// The pop-ins whose window names this handler for its Open event open in the middle of the browser's window.
function openTelerikPopIn(e) {
    e.sender.center();
}

// The help window (Views/Shared/_HelpWindow, beside the right menu's help button) and its panel (Views/Shared/_HelpPanel).
// The right menu's help button opens or closes it, as the window's own button (#openHelpWindow) does.
$(document).on('click', '#btn-user-help', function () {
    $('#openHelpWindow').click();
});

// The arrow of a help card's header points up while the card is open, down while it is closed.
function expandCollapsePanel(iconId) {
    $('#' + iconId).toggleClass('fa-angle-up fa-angle-down');
}

// The help cards' texts scroll inside the browser's window.
function defCardSize() {
    $('#helpWindow .accordionScroll').css('max-height', '40vh');
}

// A window that reaches past the browser's window is moved back inside it.
function avoidOverflow(element) {
    var popin = $(element).data('kendoWindow');
    if (!popin || !popin.wrapper.is(':visible')) {
        return;
    }
    var offset = popin.wrapper.offset();
    var view = $(window);
    popin.setOptions({
        position: {
            top: Math.max(view.scrollTop(), Math.min(offset.top, view.scrollTop() + view.height() - popin.wrapper.outerHeight())),
            left: Math.max(view.scrollLeft(), Math.min(offset.left, view.scrollLeft() + view.width() - popin.wrapper.outerWidth()))
        }
    });
}

// The help window's place and size, kept in the browser when the user moves or resizes it, are given back when it opens.
function dragHelpWindow(e) {
    localStorage.setItem('helpWindowPosition', JSON.stringify(e.sender.wrapper.offset()));
}

function resizeHelpWindow(e) {
    localStorage.setItem('helpWindowSize', JSON.stringify({ width: e.sender.wrapper.width(), height: e.sender.wrapper.height() }));
}

function restorePositionFromStorage(element) {
    var position = JSON.parse(localStorage.getItem('helpWindowPosition'));
    if (position) {
        $(element).data('kendoWindow').setOptions({ position: position });
    }
}

function restoreSizeFromStorage(element) {
    var size = JSON.parse(localStorage.getItem('helpWindowSize'));
    if (size) {
        $(element).data('kendoWindow').setOptions(size);
    }
}

// The pictures of a saved help complement fit its card's width.
function makeResponsiveContent(id) {
    $('#' + id + ' img').css({ 'max-width': '100%', height: 'auto' });
}
