// Script of the search result pages (Views/Result: the result tabs' endless lists).

// A result tab's list takes the height left in the window and scrolls in it.
function defineEndlessScrollHeight() {
    $('.listViewResults').each(function () {
        DefineHeightContent(null, this);
    });
}

// The advanced search's results take the height left under its filters.
function DefineHeightResult() {
    DefineHeightContent(null, '#div-result');
}

// A result page's results take the height left in the window (the analysis report's page sizes them on load and resize).
function DefineHeightContentResultView() {
    DefineHeightContent(null, '#div-result');
}

// The result pages' filter menu: the analysis report's page opens it expanded.
var filterMenu = {
    filterCollapsed: true,
    expandFilterMenu: function () {
        filterMenu.filterCollapsed = false;
        $('#filter-pane').show();
    }
};
