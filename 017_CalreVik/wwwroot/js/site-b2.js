// Global functions that the pages' scripts of several areas call, beside those of site.js.

// A page's content scrolls under its header: the drop-down lists open in it are closed, as their lists stay in place.
function scrollEventAction() {
    $(this).find('[data-role=dropdownlist]').each(function () {
        $(this).data('kendoDropDownList').close();
    });
}

// Heights: the contents of a page's tab strips take the height left in the window and scroll in it, as its grids do.
function DefineTabstripHeight() {
    $('.k-tabstrip .k-content').each(function () {
        DefineHeightContent(null, this);
    });
}

// The same for a page whose tab strips hold grids with action buttons.
function DefineTabstripWithGridAndActionBtnHeight() {
    DefineTabstripWithGridHeight();
    DefineTabstripHeight();
}
