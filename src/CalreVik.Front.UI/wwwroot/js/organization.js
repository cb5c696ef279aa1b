// Organization pages: the recycle bin (Organization/RecycleBin), whose grid lists the deleted items and restores the
// selected ones that can be restored (the rows' Selectable).

// The rows that cannot be restored have no selection box.
function hideSelectionCheckBoxForNotSelectableRows(gridId) {
    var grid = $('#' + gridId).data('kendoGrid');
    grid.items().each(function () {
        if (!grid.dataItem(this).Selectable) {
            $(this).find('input[type=checkbox]').prop('disabled', true).hide();
        }
    });
}

// The grid's "select all" box leaves the rows that cannot be restored unselected.
function uncheckNotSelectableRows(gridId) {
    $('#' + gridId).on('change', 'thead input[type=checkbox]', function () {
        $('#' + gridId + ' tbody tr').has('input[type=checkbox]:disabled')
            .removeClass('k-selected k-state-selected').find('input[type=checkbox]').prop('checked', false);
    });
}

// The action button is usable while a selected row can be restored.
function disableButtonIfNotSelectableRowsSelected(gridId, buttonId) {
    var grid = $('#' + gridId).data('kendoGrid');
    var selectable = grid.select().toArray().some(function (row) { return grid.dataItem(row).Selectable; });
    $('#' + buttonId).toggleClass('disableBtn', !selectable);
}
