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

// The filter pane of the search results (Views/Result/_FilterResultView), in #div-filters: the results' filters are
// read from the controller's GetRightsFilters, and its check boxes and grouping ask the page's filter action for the
// results they keep (the view names the action of some pages; the others set filterMenu.url and postedData). The
// answers are shown with the page's showResultHtml.
var filterMenu = {
    filterCollapsed: true,
    // The analysis report's page opens it expanded.
    expandFilterMenu: function () {
        filterMenu.filterCollapsed = false;
        $('#filter-pane').show();
    },
    url: '',
    postedData: {},
    initFilterMenu: function (url, postedData) {
        if (url) {
            this.url = url;
            this.postedData = postedData;
        }
        $('#filterBody').on('change', '.guidedSearchFilter', function () {
            filterMenu.filterResults();
        });
    },
    filterResults: function () {
        var checked = function (kind) {
            return $('#filterBody .' + kind + ':checked').map(function () { return +$(this).attr('data-elementId'); }).get();
        };
        var data = $.extend({}, this.postedData, {
            GroupByFilterEnumId: +$('#GroupByFilterEnumId').val(),
            DomainsFilter: checked('domainCheckBox'),
            MetadataTypesFilter: checked('metadataTypeCheckBox'),
            TagsFilter: checked('tagCheckBox')
        });
        fetch(this.url, { method: 'POST', headers: { 'Content-Type': 'application/json' }, body: JSON.stringify(data), credentials: 'same-origin' })
            .then(function (response) { return response.text(); })
            .then(function (html) { showResultHtml(document.getElementById('div-result'), html); });
    }
};

function loadResultFilters(url, model) {
    fetch(url, { method: 'POST', headers: { 'Content-Type': 'application/json' }, body: JSON.stringify(model), credentials: 'same-origin' })
        .then(function (response) { return response.text(); })
        .then(function (html) { showResultHtml(document.getElementById('div-filters'), html); });
}

function showSplitterAndFilters() {
    $('#div-filters').show();
}

function resizeFilterMenu() {
    DefineHeightContent(null, '#filterBody');
}
