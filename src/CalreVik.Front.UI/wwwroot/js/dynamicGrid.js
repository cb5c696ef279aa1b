// Grid of a metadata type's items (AdvancedModule MetadataGrid/ShowTypeServer, DashboardStatistics/MetadataList): a table of the type's fields
// (those shown in lists, others chosen in the headers' column menu), read page by page from DynamicGrid.urlLoadingGridData; the main label
// links to the item's page and a row's check box selects it for the page's delete and transfer buttons. The page reads it back with .data('kendoGrid').
var DynamicGrid = {
    name: null,
    grid: null,
    domainIdsSelection: [],
    urlSaveUserGridOption: null,
    urlLoadUserGridOption: null,
    urlLoadingGridData: null,
    columnsDisplayed: null,
    defaultColumns: [],

    // The columns that the user saved for this type (ProfileUser/LoadUserGridOption) are the ones shown.
    loadOption: function () {
        $.post(DynamicGrid.urlLoadUserGridOption, { metadataTypeId: metadataTypeId }, function (saved) {
            // The saved options come back as the JSON text that was saved.
            var options = typeof saved === 'string' ? JSON.parse(saved) : saved && (typeof saved.Parameter === 'string' ? JSON.parse(saved.Parameter) : saved.Parameter);
            var hasOptions = !!(options && options.ColumnsDisplayed && options.ColumnsDisplayed.length);
            $('#last-save-user-grid-options').toggle(hasOptions);
            if (hasOptions) {
                DynamicGrid.columnsDisplayed = options.ColumnsDisplayed.map(function (column) { return column.Field; });
                DynamicGrid.showColumns();
            }
        });
    },

    // The statistics' list (DashboardStatistics/InformationList) sets its grid up with the user's options too.
    setUpGrid: function () {
        DynamicGrid.loadOption();
    },

    // The confirmation window's choice: the shown columns saved as the user's options of the type (ProfileUser/SaveUSerGridOption
    // stores them as the JSON text that loadOption reads back).
    saveOption: function (domainId) {
        var columns = $(DynamicGrid.name).find('thead th[data-field]:visible').map(function () {
            return { Field: $(this).attr('data-field'), Width: $(this).outerWidth() + 'px' };
        }).get();
        $.post(DynamicGrid.urlSaveUserGridOption, { metadataTypeId: metadataTypeId, domainId: domainId, userGridOption: JSON.stringify({ ColumnsDisplayed: columns }) }, function (result) {
            closeUserGridOptionWindow();
            loadNotification(result);
        });
    },

    showColumns: function () {
        var shown = DynamicGrid.columnsDisplayed || DynamicGrid.defaultColumns;
        $(DynamicGrid.name).find('[data-field]').each(function () {
            $(this).toggle(shown.indexOf($(this).attr('data-field')) >= 0);
        });
        $(DynamicGrid.name).find('.grid-column-menu input').each(function () {
            this.checked = shown.indexOf($(this).attr('data-column')) >= 0;
        });
    }
};

// The grid page's reset menu: the columns the user saved for the type, or the type's default columns (those shown in lists).
function resetGridWithOptionsSaved() {
    DynamicGrid.loadOption();
}

function resetGridWithBasicOptions() {
    DynamicGrid.columnsDisplayed = null;
    DynamicGrid.showColumns();
}

// The grid's sort as the FilterDTO of the server reads it (the export pop-in sends it with the rows to export).
function gridParameters(options) {
    return options.sort && options.sort.length ? { Sort: { Sorts: options.sort.map(function (s) { return { Field: s.field, Dir: s.dir }; }) } } : {};
}

var gridPageSize = 50;

function createGrid(metadataTypeId, fields) {
    drawMetadataGrid($('#metadataInstances' + metadataTypeId), fields);
}

function createMetadataInstanceGridForStatistic(metadataTypeId, fields) {
    drawMetadataGrid($('#metadata-for-statistics'), fields);
}

function drawMetadataGrid(container, fields) {
    DynamicGrid.defaultColumns = fields.filter(function (field) { return field.DisplayInList; }).map(function (field) { return field.InternalName; });
    // The column menu of the headers (Kendo's ColumnMenu; the page hides the selection column's): a box per column shows or hides it.
    var menuButton = '<a class="k-header-column-menu fas fa-ellipsis-vertical" href="#"></a>';
    var menu = $('<ul class="grid-column-menu list-unstyled" style="display:none"></ul>').appendTo(container);
    var table = $('<table class="table table-sm"><thead><tr><th>' + menuButton + '</th></tr></thead><tbody></tbody></table>').appendTo(container);
    var pager = $('<div class="grid-pager"></div>').appendTo(container);
    fields.forEach(function (field) {
        table.find('thead tr').append($('<th>').attr('data-field', field.InternalName).text(field.LabelName).append(' ', menuButton));
        menu.append($('<li>').append($('<label>').text(' ' + field.LabelName).prepend($('<input type="checkbox">').attr('data-column', field.InternalName))));
    });
    table.on('click', '.k-header-column-menu', function (e) {
        e.preventDefault();
        menu.toggle();
    });
    menu.on('change', 'input', function () {
        DynamicGrid.columnsDisplayed = menu.find('input:checked').map(function () { return $(this).attr('data-column'); }).get();
        DynamicGrid.showColumns();
    });
    DynamicGrid.name = '#' + container.attr('id');
    DynamicGrid.showColumns();

    var items = [];
    var currentPage = 1;
    var total = 0;
    var grid = {
        dataSource: {
            // The columns as the export pop-in reads them: a field's id and whether it is hidden.
            options: {
                get fields() {
                    return fields.map(function (field) {
                        return { field: field.InternalName, attributes: { fieldId: field.Id }, hidden: !table.find('th[data-field="' + field.InternalName + '"]').is(':visible') };
                    });
                }
            },
            take: function () { return gridPageSize; },
            skip: function () { return (currentPage - 1) * gridPageSize; },
            total: function () { return total; },
            // The rows are neither filtered nor sorted on the page.
            filter: function () { return undefined; },
            sort: function () { return undefined; },
            read: function () {
                var data = { take: gridPageSize, skip: (currentPage - 1) * gridPageSize, domainIds: DynamicGrid.domainIdsSelection.join(',') };
                $.post(DynamicGrid.urlLoadingGridData, data, function (result) {
                    items = result.Results || result.data;
                    total = result.count || result.total;
                    table.find('tbody').empty();
                    items.forEach(function (item) {
                        var row = $('<tr>').append($('<td>').append($('<input type="checkbox" class="grid-select">')));
                        fields.forEach(function (field) {
                            var value = item.FieldValues[field.InternalName];
                            var cell = $('<td>').attr('data-field', field.InternalName);
                            if (field.IsMainLabel) {
                                cell.append($('<a>').attr('href', actionUrls.GetMetadataInstance + '/' + item.Id).text(value));
                            } else {
                                cell.text($('<div>').html(value).text());
                            }
                            row.append(cell);
                        });
                        table.find('tbody').append(row);
                    });
                    pager.empty();
                    for (var page = 1; (page - 1) * gridPageSize < total; page++) {
                        pager.append($('<button type="button" class="k-button">').text(page).prop('disabled', page === currentPage).attr('data-page', page));
                    }
                    DynamicGrid.showColumns();
                });
            },
            page: function (page) {
                currentPage = page;
                grid.dataSource.read();
            }
        },
        select: function () {
            return table.find('tbody input.grid-select:checked').closest('tr');
        },
        dataItem: function (row) {
            return items[$(row).index()];
        },
        clearSelection: function () {
            table.find('tbody input.grid-select').prop('checked', false);
        },
        // The table is drawn again by each read.
        refresh: function () {
            return grid;
        }
    };

    pager.on('click', 'button', function () {
        grid.dataSource.page(Number($(this).attr('data-page')));
    });
    // A change of selection tells the page (its delete and transfer buttons follow the selection).
    table.on('change', 'input.grid-select', function () {
        if (typeof onChangeMetadataInstance === 'function') {
            onChangeMetadataInstance();
        }
    });
    container.data('kendoGrid', grid);
    grid.dataSource.read();
}
