// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core): fills the grids, list views and selects
// that carry data-read-url with the JSON (a DataSourceResult or a plain array) of that action.
(function () {
    function value(row, path) {
        return path.split('.').reduce(function (item, key) { return item == null ? item : item[key]; }, row);
    }

    // A Kendo client template ("#= expr #" raw, "#: expr #" encoded, "# code #" statements, "\\#" a literal #)
    // made into a function of the row.
    function template(text) {
        var parts = text.replace(/\\#/g, '\u0000').split('#');
        var code = "var o='';with(scope){";
        parts.forEach(function (part, index) {
            part = part.replace(/\u0000/g, '#');
            if (index % 2 === 0) {
                code += 'o+=' + JSON.stringify(part) + ';';
            } else if (part.charAt(0) === '=') {
                code += 'o+=(' + part.substring(1) + ');';
            } else if (part.charAt(0) === ':') {
                code += 'o+=encode(' + part.substring(1) + ');';
            } else {
                // A statement ends at its line's end, as in Kendo's templates ("#var x = ...# #= x #").
                code += part + '\n';
            }
        });
        // A name that is neither the row's nor a page's global reads as empty (the row lacks that value); data is the row
        // itself, which a nested template (kendo.template of the view) is given.
        var names = function (target, key) {
            return key in target || !(key in window || key === 'o' || key === 'encode' || key === 'data');
        };
        return function (row) {
            try {
                var render = new Function('data', 'encode', 'scope', code + '}return o;');
                return render(row, function (value) {
                    var span = document.createElement('span');
                    span.textContent = value == null ? '' : value;
                    return span.innerHTML;
                }, new Proxy(row, { has: names }));
            } catch (e) {
                return '';
            }
        };
    }

    function rows(result) {
        return Array.isArray(result) ? result : (result && (result.Data || result.data)) || [];
    }

    // Nested objects and arrays are sent with MVC's form names (key.Property, key[0]), as the model binder reads them.
    function append(body, key, item) {
        if (item === null || item === undefined) {
            return;
        }

        if (typeof item === 'object') {
            Object.keys(item).forEach(function (name) { append(body, Array.isArray(item) ? key + '[' + name + ']' : key + '.' + name, item[name]); });
            return;
        }

        body.append(key, item);
    }

    // The view's Data(...): a page's function by its name, or a function written inline ("function () { ... }").
    function readData(name) {
        return window[name] || (/^\s*function\s*\(/.test(name || '') ? new Function('return ' + name)() : null);
    }

    // The parameters of a read: the page and the values of the view's Data("function"); a server-filtered list whose view
    // names no Data(...) sends the text typed in its filter (a multi-select's input) as text, empty when no filter is set,
    // as Kendo's MVC wrappers send it.
    function parameters(element, data) {
        var body = new URLSearchParams();
        var pageSize = element.getAttribute('data-page-size');
        if (pageSize) {
            body.append('page', element.getAttribute('data-page') || '1');
            body.append('pageSize', pageSize);
        }

        var extra = readData(element.getAttribute('data-read-data'));
        if (typeof extra === 'function') {
            var values = extra(data || {}) || {};
            Object.keys(values).forEach(function (key) { append(body, key, values[key]); });
        } else if (data && element.getAttribute('data-server-filtering') === 'true') {
            var widget = jQuery(element).data('kendoDropDownList') || jQuery(element).data('kendoMultiSelect');
            var input = widget && (widget.filterInput || widget.input);
            body.append('text', input && data.filter && data.filter.filters.length ? input.val() : '');
        }

        return body;
    }

    // A drop-down list becomes the Kendo UI Core widget that the pages' scripts read with .data('kendoDropDownList'),
    // reading its items from its action (with the verb and the parameters of its view) or taking its options, and
    // calling the handlers that the view named in Events(...).
    function dropDownList(element) {
        var multiple = element.tagName === 'SELECT' && element.multiple;
        var options = { filter: element.getAttribute('data-filter') || (multiple ? 'startswith' : 'none') };
        if (element.tagName === 'INPUT') {
            options = {
                filter: options.filter,
                dataTextField: element.getAttribute('data-text-field') || 'Text',
                dataValueField: element.getAttribute('data-value-field') || 'Value',
                optionLabel: element.getAttribute('data-option-label') || '',
                value: element.value,
                dataSource: []
            };
        } else if (element.getAttribute('data-read-url')) {
            var first = element.options[0];
            options = {
                filter: options.filter,
                dataTextField: element.getAttribute('data-text-field') || 'Text',
                dataValueField: element.getAttribute('data-value-field') || 'Value',
                optionLabel: first && first.value === '' ? first.text : '',
                value: multiple ? (element.getAttribute('data-value') || '').split(',').filter(Boolean) : element.getAttribute('data-value'),
                autoBind: element.getAttribute('data-auto-bind') !== 'false',
                cascadeFrom: element.getAttribute('data-cascade-from') || '',
                dataSource: {
                    serverFiltering: element.getAttribute('data-server-filtering') === 'true',
                    transport: {
                        read: { url: element.getAttribute('data-read-url'), type: element.getAttribute('data-read-type') || 'POST', dataType: 'json' },
                        parameterMap: function (data) { return parameters(element, data).toString(); }
                    },
                    schema: { data: rows }
                }
            };
            jQuery(element).empty();
        }
        if (element.classList.contains('k-dropdowntree')) {
            // A drop-down tree of check boxes (a widget Kendo UI Core lacks) is Kendo UI Core's multi-select of its items,
            // which the pages' scripts read with .data('kendoDropDownTree').
            options.autoClose = false;
            jQuery(element).data('kendoDropDownTree', jQuery(element).kendoMultiSelect(handlers(element, options)).data('kendoMultiSelect'));
            return;
        }
        // A list made while the page is still being read reads its items once the page is ready, as Kendo's widgets made
        // at the page's ready: its handlers (DataBound) then find what the page's ready scripts make.
        var deferred = options.autoBind && document.readyState === 'loading';
        options.autoBind = options.autoBind && !deferred;
        // A multi-select is Kendo UI Core's, which the pages' scripts read with .data('kendoMultiSelect').
        var widget = jQuery(element)[multiple ? 'kendoMultiSelect' : 'kendoDropDownList'](handlers(element, options)).data(multiple ? 'kendoMultiSelect' : 'kendoDropDownList');
        if (deferred) {
            jQuery(function () { widget.dataSource.read(); });
        }
    }

    // The widget's options with the handlers of the events that the view named in Events(...) (a page's function by its name,
    // or a function written inline).
    function handlers(element, options) {
        var events = JSON.parse(element.getAttribute('data-events') || '{}');
        Object.keys(events).forEach(function (name) {
            options[name] = function (e) {
                var handler = readData(events[name]);
                return typeof handler === 'function' ? handler.call(this, e) : undefined;
            };
        });
        return options;
    }

    function read(element) {
        var body = parameters(element);
        var url = element.getAttribute('data-read-url');
        var get = element.getAttribute('data-read-type') === 'GET';
        return fetch(get ? url + (url.indexOf('?') < 0 ? '?' : '&') + body : url, { method: get ? 'GET' : 'POST', body: get ? undefined : body, credentials: 'same-origin' })
            .then(function (response) {
                if (response.ok) {
                    return response.json();
                }
                // A failed read goes to the data source's Error handler (DataSource(d => d.Events(e => e.Error(...)))),
                // with Kendo's error event (xhr, status, errorThrown); the rows stay as they were.
                return response.text().then(function (text) {
                    var error = window[element.getAttribute('data-error')];
                    if (typeof error === 'function') {
                        error({ xhr: { status: response.status, responseText: text }, status: 'error', errorThrown: response.statusText });
                    }
                    throw new Error(response.status + ' ' + response.statusText);
                });
            })
            .then(function (result) {
                element.setAttribute('data-total', result && result.Total !== undefined ? result.Total : rows(result).length);
                // The data source's RequestEnd handler (DataSource(d => d.Events(e => e.RequestEnd(...)))) gets the answer.
                var requestEnd = window[element.getAttribute('data-request-end')];
                if (typeof requestEnd === 'function') {
                    requestEnd({ type: 'read', response: result });
                }
                // A row's id is the field the view names in Model(m => m.Id(...)), as in Kendo's models.
                var id = element.getAttribute('data-model-id');
                return rows(result).map(function (row) { if (id) { row.id = row[id]; } return row; });
            });
    }

    // A grid's column headers in their order: a group's title (data-group) stands for its columns, the next row's headers.
    function columnHeaders(element) {
        var rows = element.querySelectorAll('thead tr');
        var grouped = rows.length > 1 ? [].slice.call(rows[1].children) : [];
        return [].concat.apply([], [].map.call(rows.length ? rows[0].children : [], function (th) {
            return th.hasAttribute('data-group') ? grouped.splice(0, Number(th.getAttribute('colspan'))) : [th];
        }));
    }

    // A column's Format ("{0:dd/MM/yyyy HH:mm}") applied to a value read from the action, a date column's value read as a date.
    function format(th, content) {
        var pattern = th && th.getAttribute('data-format');
        if (!pattern || content == null || !window.kendo) {
            return content;
        }
        return kendo.format(pattern, th.getAttribute('data-type') === 'date' ? kendo.parseDate(content) || content : content);
    }

    // A grid's rows, a cell per column (its field, or its client template); a selection column gets a check box.
    function render(element, data) {
        var body = element.querySelector('tbody');
        var headers = columnHeaders(element);
        var fields = [].map.call(headers, function (th) { return th.getAttribute('data-field'); });
        var templates = [].map.call(headers, function (th) {
            var byId = document.getElementById(th.getAttribute('data-template-id'));
            return byId ? template(byId.innerHTML) : th.hasAttribute('data-template') ? template(th.getAttribute('data-template')) : null;
        });
        body.innerHTML = '';
        data.forEach(function (item) {
            var row = document.createElement('tr');
            (fields.length ? fields : Object.keys(item)).forEach(function (field, index) {
                var cell = document.createElement('td');
                var content = field ? value(item, field) : '';
                if (templates[index]) {
                    cell.innerHTML = templates[index](item);
                } else if (headers[index] && headers[index].hasAttribute('data-select')) {
                    cell.innerHTML = '<input type="checkbox" class="k-select-checkbox" />';
                } else if (headers[index] && headers[index].hasAttribute('data-command')) {
                    cell.innerHTML = '<button type="button" class="k-button k-grid-edit"><span class="fas fa-pen"></span></button>';
                } else {
                    content = format(headers[index], content);
                    cell.textContent = content == null ? '' : content;
                }
                var attributes = headers[index] && JSON.parse(headers[index].getAttribute('data-cell-attributes') || '{}');
                Object.keys(attributes || {}).forEach(function (name) { cell.setAttribute(name, attributes[name]); });
                row.appendChild(cell);
            });
            body.appendChild(row);
        });
    }

    // The grid object that the pages' scripts read with .data('kendoGrid'): its rows read again by dataSource.read(),
    // the rows checked in its selection column by select(), a row's item by dataItem(row), and the dataBound and change
    // events (bound by bind(), or named in the view's Events(...)). A data source given by a page's script (kendoGrid) holds
    // the rows, drawn again at each of its changes.
    function grid(element, dataSource) {
        var $element = jQuery(element);
        var events = JSON.parse(element.getAttribute('data-events') || '{}');
        var handlers = {};
        var items = [];
        var widget = {
            element: $element,
            thead: $element.find('thead'),
            tbody: $element.find('tbody'),
            dataSource: {
                read: function () {
                    if (!element.getAttribute('data-read-url')) {
                        if (element.getAttribute('data-items')) {
                            items = JSON.parse(element.getAttribute('data-items'));
                            render(element, items);
                        }
                        return Promise.resolve(widget.trigger('dataBound'));
                    }
                    return read(element).then(function (data) {
                        items = data;
                        render(element, data);
                        pager();
                        widget.trigger('dataBound');
                    });
                },
                page: function (page) {
                    element.setAttribute('data-page', page);
                    return widget.dataSource.read();
                },
                data: function () { return items; },
                // The columns' filter menus are not drawn: a filter given (cleared) reads the rows again.
                filter: function (filter) { return filter === undefined ? undefined : widget.dataSource.read(); },
                // The rows are not grouped here (the data source's groups are not sent to its action).
                group: function () { return []; },
                at: function (index) { return items[index]; },
                view: function () { return items; },
                // The rows that a page's script marked dirty are posted to the update action, one request each, as Kendo's.
                sync: function () {
                    var url = element.getAttribute('data-update-url');
                    return Promise.all(items.filter(function (item) { return url && item.dirty; }).map(function (item) {
                        var body = new URLSearchParams();
                        item.dirty = false;
                        Object.keys(item).forEach(function (key) { append(body, key, item[key]); });
                        return fetch(url, { method: 'POST', body: body, credentials: 'same-origin' });
                    }));
                },
                insert: function (index, model) {
                    items.splice(index, 0, model);
                    render(element, items);
                },
                remove: function (model) {
                    items.splice(items.indexOf(model), 1);
                    render(element, items);
                },
                // What the export pop-in reads of a grid (it exports all the rows): no field of its own to choose, no sort.
                options: { fields: [] },
                take: function () { return items.length; },
                skip: function () { return 0; },
                sort: function () { return undefined; },
                indexOf: function (model) { return items.map(function (item) { return item.Id; }).indexOf(model.Id); },
                total: function () { return items.length; }
            },
            bind: function (name, handler) {
                (handlers[name] = handlers[name] || []).push(handler);
                return widget;
            },
            trigger: function (name, args) {
                var named = window[events[name]];
                (handlers[name] || []).concat(typeof named === 'function' ? [named] : []).forEach(function (handler) {
                    handler.call(widget, jQuery.extend({ sender: widget }, args));
                });
            },
            select: function () {
                return $element.find('tbody tr').filter(function () { return jQuery(this).find('input.k-select-checkbox').prop('checked'); });
            },
            // The model ids (Model(m => m.Id(...))) of the checked rows, as strings, as Kendo's.
            selectedKeyNames: function () {
                return widget.select().map(function () { return String(widget.dataItem(this).id); }).get();
            },
            clearSelection: function () {
                $element.find('input.k-select-checkbox').prop('checked', false).closest('tr').removeClass('k-selected');
                widget.trigger('change');
            },
            dataItem: function (row) { return items[jQuery(row).closest('tr').index()]; },
            items: function () { return $element.find('tbody tr'); },
            // A column (by its field) shown or hidden, header and cells.
            showColumn: function (field) { column(field).show(); },
            hideColumn: function (field) { column(field).hide(); },
            refresh: function () { render(element, items); },
            addRow: function () {
                items.unshift({});
                render(element, items);
                edit($element.find('tbody tr').first());
            },
            editRow: function (row) { edit(jQuery(row).closest('tr')); },
            cancelRow: function () { widget.dataSource.read(); },
            // The rows have no detail rows here (the detail templates are not drawn).
            expandRow: function () { return widget; }
        };
        function column(field) {
            var index = $element.find('thead th').filter(function () { return this.getAttribute('data-field') === field; }).index();
            return $element.find('tr').children(':nth-child(' + (index + 1) + ')').filter(function () { return index >= 0; });
        }

        // A page of rows beyond the first: a button per page under the table.
        function pager() {
            var size = Number(element.getAttribute('data-page-size'));
            var pages = size ? Math.ceil(Number(element.getAttribute('data-total')) / size) : 0;
            var current = Number(element.getAttribute('data-page') || 1);
            $element.children('.k-pager').remove();
            if (pages > 1) {
                var bar = jQuery('<div class="k-pager"></div>').appendTo($element);
                for (var page = 1; page <= pages; page++) {
                    jQuery('<button type="button" class="k-button"></button>').text(page).prop('disabled', page === current).attr('data-page', page).appendTo(bar);
                }
            }
        }

        // A row edited in place: an input per bound column, sent to the Create (a new row) or Update action.
        function edit(row) {
            var item = items[row.index()];
            row.children('td').each(function (index) {
                var th = columnHeaders(element)[index];
                var field = th && th.getAttribute('data-field');
                if (field) {
                    var input = th.getAttribute('data-type') === 'boolean'
                        ? jQuery('<input type="checkbox" />').prop('checked', item[field] === true)
                        : jQuery('<input type="text" class="k-textbox" />').val(item[field] == null ? '' : item[field]);
                    jQuery(this).empty().append(input.attr({ 'data-edit': field, name: field }));
                } else if (th && th.hasAttribute('data-command')) {
                    jQuery(this).html('<button type="button" class="k-button k-grid-update"></button> <button type="button" class="k-button k-grid-cancel">&times;</button>')
                        .find('.k-grid-update').text(th.getAttribute('data-update-text'));
                }
            });
            widget.trigger('edit', { model: jQuery.extend({ isNew: function () { return !item.Id; } }, item), container: row });
        }

        function save(row) {
            var item = items[row.index()];
            row.find('[data-edit]').each(function () {
                item[this.getAttribute('data-edit')] = this.type === 'checkbox' ? this.checked : this.value;
            });
            var isNew = !item.Id;
            var body = new URLSearchParams();
            Object.keys(item).forEach(function (key) { append(body, key, item[key]); });
            fetch(element.getAttribute(isNew ? 'data-create-url' : 'data-update-url'), { method: 'POST', body: body, credentials: 'same-origin' })
                .then(function (response) { return response.json(); })
                .then(function (result) {
                    var requestEnd = window[element.getAttribute('data-request-end')];
                    if (typeof requestEnd === 'function') {
                        requestEnd({ type: isNew ? 'create' : 'update', response: result, sender: widget });
                    }
                    // A row the server refuses (the Errors of its DataSourceResult) stays edited, and the data source's Error
                    // handler is told why, as Kendo's.
                    var error = window[element.getAttribute('data-error')];
                    if (result && result.Errors) {
                        return typeof error === 'function' && error.call(widget.dataSource, { errors: result.Errors, status: 'customerror', sender: widget.dataSource });
                    }
                    widget.dataSource.read();
                });
        }

        $element.on('click', '.k-pager button', function () { widget.dataSource.page(this.getAttribute('data-page')); });
        $element.on('click', '.k-grid-add', function () { widget.addRow(); });
        $element.on('click', '.k-grid-edit', function () { edit(jQuery(this).closest('tr')); });
        $element.on('click', '.k-grid-update', function () { save(jQuery(this).closest('tr')); });
        $element.on('click', '.k-grid-cancel', function () { widget.dataSource.read(); });
        // A value set by script on a boolean editor (.val(true).change(), as Kendo's value binding takes it) ticks or unticks it,
        // so its model gets that boolean; a user's tick or untick leaves the value as drawn ("on") and counts as checked.
        $element.on('change', 'tbody input[type=checkbox][data-edit]', function () {
            if (this.value !== 'on') { this.checked = this.value === 'true'; this.value = 'on'; }
        });
        $element.data('kendoGrid', widget).attr('data-role', 'grid');
        if (dataSource) {
            widget.dataSource = dataSource.bind('change', function () {
                items = dataSource.data();
                render(element, items);
                widget.trigger('dataBound');
            });
            dataSource.fetch();
        }
        $element.on('change', 'thead input[type=checkbox]', function () {
            $element.find('tbody input.k-select-checkbox').prop('checked', this.checked).trigger('change');
        });
        $element.on('change', 'tbody input.k-select-checkbox', function () {
            jQuery(this).closest('tr').toggleClass('k-selected', this.checked);
            widget.trigger('change');
        });
        return widget;
    }

    // A grid that a page's script builds ($(...).kendoGrid({ dataSource, columns, events })): the columns' titles (a
    // selection column gets its check box, hidden ones are left out), the rows of its data source.
    if (window.jQuery && window.kendo) {
        jQuery.fn.kendoGrid = function (options) {
            return this.each(function () {
                var row = jQuery('<tr></tr>');
                (options.columns || []).filter(function (column) { return !column.hidden; }).forEach(function (column) {
                    var th = jQuery('<th></th>').attr('data-field', column.field || null).html(column.title || column.field || '');
                    row.append(column.selectable ? th.attr('data-select', 'true').html('<input type="checkbox" />') : th);
                });
                jQuery(this).addClass('k-grid').attr('data-loaded', 'true').empty().append(jQuery('<table><thead></thead><tbody></tbody></table>').children('thead').append(row).end());
                var widget = grid(this, kendo.data.DataSource.create(options.dataSource || []));
                Object.keys(options).forEach(function (name) {
                    if (typeof options[name] === 'function') {
                        widget.bind(name, options[name]);
                    }
                });
            });
        };
    }

    // A diagram ($(...).kendoDiagram({ dataSource, connectionsDataSource, shapeDefaults }), a Kendo UI Professional widget
    // that Kendo UI Core lacks) is drawn as the list of its shapes (the text of the shapes' visual, else their label) and
    // the list of its connections; the diagram object answers its shapes and adds shapes and connections. Kendo's PDF
    // export (kendo.pdf, Professional too) is not there: its font definitions are ignored.
    if (window.jQuery && window.kendo) {
        jQuery.fn.kendoDiagram = function (options) {
            return this.each(function () {
                var nodes = jQuery('<ul class="k-diagram-shapes"></ul>');
                var links = jQuery('<ul class="k-diagram-connections"></ul>');
                var visual = (options.shapeDefaults || {}).visual;
                var diagram = {
                    shapes: [],
                    connections: [],
                    addShape: function (shape) {
                        var item = shape.dataItem || shape;
                        var text = typeof (shape.visual || visual) === 'function' ? (shape.visual || visual)({ dataItem: item }) : null;
                        var added = { dataItem: item, isSelected: false, _bounds: { x: shape.x || 0, y: shape.y || 0 }, position: function () { return added; } };
                        added.element = jQuery('<li></li>').text(typeof text === 'string' ? text : item.Label || item.label || item.id || item.Id).appendTo(nodes);
                        added.element.on('click', function () { added.isSelected = !added.isSelected; jQuery(this).toggleClass('k-selected', added.isSelected); });
                        diagram.shapes.push(added);
                        return added;
                    },
                    connect: function (from, to) {
                        diagram.connections.push({ from: from, to: to, element: jQuery('<li></li>').text(from.element.text() + ' - ' + to.element.text()).appendTo(links) });
                    },
                    remove: function (shape) {
                        shape.element.remove();
                        diagram.shapes.splice(diagram.shapes.indexOf(shape), 1);
                        diagram.connections = diagram.connections.filter(function (connection) {
                            return connection.from !== shape && connection.to !== shape || connection.element.remove() && false;
                        });
                    },
                    pan: function () { return { x: 0, y: 0 }; },
                    // The page is printed (the browser saves it as PDF).
                    saveAsPDF: function () { window.print(); }
                };
                var byId = {};
                ((options.dataSource || {}).data || []).forEach(function (node) { byId[node.Id || node.id] = diagram.addShape({ dataItem: jQuery.extend({ id: node.Id }, node) }); });
                ((options.connectionsDataSource || {}).data || []).forEach(function (link) {
                    var label = function (id) { return byId[id] ? byId[id].element.text() : id; };
                    diagram.connections.push({ from: byId[link.from], to: byId[link.to], dataItem: link,
                        element: jQuery('<li></li>').text(label(link.from) + (link.AssociationLabelName ? ' - ' + link.AssociationLabelName + ' - ' : ' - ') + label(link.to)).appendTo(links) });
                });
                jQuery(this).addClass('k-diagram').empty().append(nodes, links).data('kendoDiagram', diagram);
            });
        };
        kendo.dataviz = kendo.dataviz || {};
        kendo.dataviz.diagram = kendo.dataviz.diagram || { Point: function (x, y) { this.x = x; this.y = y; } };
        kendo.pdf = kendo.pdf || { defineFont: function () { } };
    }

    function load(element) {
        if (element.getAttribute('data-loaded')) {
            return;
        }

        element.setAttribute('data-loaded', 'true');
        if ((element.tagName === 'SELECT' && (!element.multiple || element.classList.contains('k-dropdowntree') || element.classList.contains('k-multiselect')) || element.tagName === 'INPUT' && element.classList.contains('k-dropdownlist')) && window.kendo && kendo.ui.DropDownList) {
            dropDownList(element);
            return;
        }

        if (element.classList.contains('k-grid') && window.jQuery) {
            grid(element).dataSource.read();
            return;
        }

        read(element).then(function (data) {
            if (element.tagName === 'SELECT') {
                var textField = element.getAttribute('data-text-field') || 'Text';
                var valueField = element.getAttribute('data-value-field') || 'Value';
                data.forEach(function (item) {
                    var option = document.createElement('option');
                    var isObject = item !== null && typeof item === 'object';
                    option.value = isObject ? value(item, valueField) : item;
                    option.text = isObject ? value(item, textField) : item;
                    option.selected = element.multiple && (element.getAttribute('data-value') || '').split(',').indexOf(String(option.value)) >= 0;
                    element.appendChild(option);
                });
                return;
            }

            // A list view draws each row with its client template.
            var templateId = element.getAttribute('data-template-id');
            if (templateId && document.getElementById(templateId)) {
                element.innerHTML = data.map(template(document.getElementById(templateId).innerHTML)).join('');
                return;
            }

            render(element, data);
        });
    }

    // The windows, tab strips, date and time pickers rendered as plain HTML become the Kendo UI Core widgets that the
    // pages' scripts read with .data('kendoWindow'), .data('kendoTabStrip'), .data('kendoDatePicker') and
    // .data('kendoTimePicker') (the drop-down lists are made by dropDownList); the pickers keep the format of the plain
    // input's value; a radio group (a widget Kendo UI Core lacks) answers its checked value; an editor (a widget Kendo UI
    // Core lacks) is its text area, whose HTML .data('kendoEditor') reads, writes and pastes into.
    function widgets() {
        if (!window.kendo) {
            return;
        }

        // A size given in pixels (600) or with its unit (50%).
        function size(value) {
            return value ? (isNaN(value) ? value : Number(value)) : null;
        }

        // The frames that Kendo itself draws round a window or a dialog (a page's kendoDialog) hold their content already.
        jQuery('div.k-window:not([data-role])').not(':has(> .k-window-content)').each(function () {
            var element = jQuery(this);
            var options = { visible: false, modal: element.attr('data-modal') !== 'false', title: element.attr('title') || false, content: element.attr('data-content-url') || null,
                width: size(element.attr('data-width')), height: size(element.attr('data-height')) };
            // The handlers named in the view's Events(...), under the window's event names (close, dragend, resize...).
            var events = handlers(this, {});
            Object.keys(events).forEach(function (name) { options[name.toLowerCase()] = events[name]; });
            // The window's frame is Kendo's: the element becomes its content.
            element.removeClass('k-window').kendoWindow(options).removeAttr('title');
        });
        // A button is Kendo UI Core's, which calls the view's Click handler.
        jQuery('button.k-button[data-events]:not([data-role])').each(function () {
            jQuery(this).kendoButton(handlers(this, {}));
        });
        jQuery('textarea.k-editor:not([data-role])').each(function () {
            var area = jQuery(this).attr('data-role', 'editor');
            area.data('kendoEditor', {
                element: area,
                value: function (html) { return html === undefined ? area.val() : area.val(html); },
                paste: function (html) {
                    var text = area.val();
                    var start = area[0].selectionStart;
                    area.val(text.slice(0, start) + html + text.slice(area[0].selectionEnd));
                }
            });
        });
        jQuery('div.k-tabstrip:not([data-role])').each(function () {
            // A tab strip still being read (a widget's script inside its first tab runs this) is made once all its tabs are in.
            if (!this.nextSibling && document.readyState === 'loading') {
                return;
            }
            jQuery(this).kendoTabStrip().data('kendoTabStrip').select(0);
        });
        jQuery('input.k-timepicker:not([data-role])').each(function () {
            jQuery(this).attr('type', 'text').kendoTimePicker(handlers(this, { format: 'HH:mm' }));
        });
        jQuery('input.k-datepicker:not([data-role])').each(function () {
            jQuery(this).attr('type', 'text').kendoDatePicker(handlers(this, { format: 'yyyy-MM-dd' }));
        });
    }

    // A check box group answers the values checked in it, or checks the values given, as Kendo's CheckBoxGroup; its
    // boxes call the handler that the view named in Events(e => e.Change(...)).
    function checkBoxGroups() {
        jQuery('ul.k-checkbox-list:not([data-role])').each(function () {
            var list = jQuery(this).attr('data-role', 'checkboxgroup');
            var change = JSON.parse(list.attr('data-events') || '{}').change;
            list.data('kendoCheckBoxGroup', {
                element: list,
                items: function () { return list.find('input'); },
                value: function (values) {
                    if (values === undefined) {
                        return list.find('input:checked').map(function () { return this.value; }).get();
                    }
                    list.find('input').each(function () { this.checked = values.map(String).indexOf(this.value) >= 0; });
                },
                enable: function (enabled) { list.find('input').prop('disabled', enabled === false); }
            });
            list.on('change', 'input', function (e) {
                if (typeof window[change] === 'function') {
                    window[change].call(list.data('kendoCheckBoxGroup'), e);
                }
            });
        });
    }

    // A tree view answers its nodes (id, text, attributes, checked state, children) by its data source's view() and data(),
    // as Kendo's TreeView (a widget Kendo UI Core lacks); with CheckChildren, checking a node checks the nodes under it.
    // Clicking a node's arrow shows or hides its children, raising the view's Expand handler as it opens; nodes that the
    // page's script pushes to a node's items (its children read on demand) are drawn under it. A node's checkbox is the
    // view's checkbox template (Checkboxes TemplateId) given the node as item, and ticking it raises the Check handler.
    function treeViews() {
        jQuery('div.k-treeview:not([data-role])').each(function () {
            var tree = jQuery(this).attr('data-role', 'treeview');
            var events = JSON.parse(tree.attr('data-events') || '{}');
            var template = tree.attr('data-checkbox-template') && kendo.template(jQuery('#' + tree.attr('data-checkbox-template')).html());
            // A node's attributes are given as the view gave them, a flag as a boolean.
            function node(item) {
                var items = nodes(item);
                return { id: item.attr('data-id'), text: item.contents().filter(function () { return this.nodeType === 3; }).text().trim(),
                    attr: new Proxy({}, { get: function (o, name) { var value = item.attr(String(name)); return /^(true|false)$/i.test(value) ? /^true$/i.test(value) : value; } }),
                    checked: item.children('input[type=checkbox]').prop('checked'), hasChildren: item.children('.k-icon').length > 0, items: items,
                    children: { view: function () { return nodes(item); }, data: function () { return items; }, _data: items, fetch: function (done) { done(); } } };
            }
            function nodes(parent) {
                var found = parent.children('ul').children('li').map(function () { return node(jQuery(this)); }).get();
                found.push = function (node) { draw(parent, node); };
                return found;
            }
            // A node as the page's script gives it (text, id, attr, hasChildren, expanded, items).
            function draw(parent, node) {
                var list = parent.children('ul').length ? parent.children('ul') : jQuery('<ul>').appendTo(parent);
                var item = jQuery('<li class="k-item">').attr(node.attr || {}).attr('data-id', node.id).appendTo(list)
                    .append(node.hasChildren ? jQuery('<span class="k-icon">').addClass(node.expanded ? 'k-i-collapse' : 'k-i-expand').text(node.expanded ? '\u25BE' : '\u25B8') : [])
                    .append(template || tree.find('input[type=checkbox]').length ? checkbox(node, !!node.checked) : [])
                    .append(document.createTextNode(' ' + node.text));
                (node.items || []).forEach(function (child) { draw(item, child); });
                item.children('ul').toggle(!!node.expanded);
            }
            function checkbox(node, checked) {
                return (template ? jQuery('<span>').html(template({ item: node })).children()
                    : jQuery('<input type="checkbox">').attr({ name: tree.find('input[type=checkbox]').attr('name'), value: node.id })).prop('checked', checked);
            }
            if (template) {
                tree.find('li > input[type=checkbox]').each(function () { jQuery(this).replaceWith(checkbox(node(jQuery(this).parent()), this.checked)); });
            }
            var source = { view: function () { return nodes(tree); }, data: function () { return nodes(tree); }, get _data() { return nodes(tree); } };
            tree.data('kendoTreeView', { element: tree, dataSource: source, text: function (element) { return node(jQuery(element)).text; } });
            tree.on('click', '.k-i-expand, .k-i-collapse', function () {
                var item = jQuery(this).toggleClass('k-i-expand k-i-collapse').text(jQuery(this).hasClass('k-i-collapse') ? '\u25BE' : '\u25B8').closest('li');
                item.children('ul').toggle(jQuery(this).hasClass('k-i-collapse'));
                if (jQuery(this).hasClass('k-i-collapse') && typeof window[events.expand] === 'function') {
                    window[events.expand].call(tree.data('kendoTreeView'), { node: item[0] });
                }
            });
            if (tree.attr('data-check-children') === 'true') {
                tree.on('change', 'input[type=checkbox]', function () {
                    jQuery(this).closest('li').find('input[type=checkbox]').prop('checked', this.checked);
                });
            }
            tree.on('change', 'input[type=checkbox]', function () {
                if (typeof window[events.check] === 'function') {
                    window[events.check].call(tree.data('kendoTreeView'), { node: jQuery(this).closest('li')[0] });
                }
            });
        });
    }

    // A wizard (a widget Kendo UI Core lacks) shows one step at a time, reads a step's content from its URL when the step
    // is first shown and answers .data('kendoWizard') (currentStep, next, previous, select); a button calls the handler
    // the view named (data-click), next and previous select their step unless the view's select handler prevents it, and
    // done raises the view's done handler.
    function wizards() {
        jQuery('div.k-wizard:not([data-role])').each(function () {
            var element = jQuery(this).attr('data-role', 'wizard');
            var events = JSON.parse(element.attr('data-events') || '{}');
            var steps = element.children('.k-wizard-step');
            var wizard = {
                element: element,
                select: function (index) {
                    var step = steps.addClass('k-hidden').hide().eq(index).removeClass('k-hidden').show();
                    wizard.currentStep = { options: { index: index } };
                    if (step.attr('data-content-url') && !step.attr('data-loaded')) {
                        step.attr('data-loaded', 'true');
                        jQuery.get(step.attr('data-content-url'), function (html) { step.children('.k-wizard-content').html(html); });
                    }
                },
                next: function () { wizard.select(wizard.currentStep.options.index + 1); },
                previous: function () { wizard.select(wizard.currentStep.options.index - 1); }
            };
            function raise(name, e) {
                if (typeof window[events[name]] === 'function') {
                    window[events[name]].call(wizard, e);
                }
            }
            element.data('kendoWizard', wizard).on('click', '[data-button]', function () {
                var button = jQuery(this).attr('data-button');
                if (typeof window[jQuery(this).attr('data-click')] === 'function') {
                    window[jQuery(this).attr('data-click')].call(wizard, { button: this });
                }
                var index = wizard.currentStep.options.index + (button === 'next' ? 1 : button === 'previous' ? -1 : 0);
                var prevented = false;
                if (button === 'done') {
                    raise('done', {});
                } else if (index !== wizard.currentStep.options.index) {
                    raise('select', { step: { options: { index: index } }, preventDefault: function () { prevented = true; } });
                    if (!prevented) {
                        wizard.select(index);
                    }
                }
            });
            wizard.select(0);
        });
    }

    if (window.jQuery) {
        // Content that a page's request puts in the page gets its widgets too.
        jQuery(document).ajaxComplete(loadAll);
        jQuery.fn.getKendoRadioGroup = function () {
            var list = this;
            return { value: function () { return list.find('input:checked').val(); } };
        };
    }

    function loadAll() {
        [].forEach.call(document.querySelectorAll('[data-read-url], select.k-dropdownlist, input.k-dropdownlist, div.k-grid'), load);
        widgets();
        if (window.jQuery) {
            checkBoxGroups();
            treeViews();
            wizards();
        }
    }

    // Widgets already in the page are made at once (the pages' scripts that follow read them), the others when it is loaded.
    loadAll();
    if (document.readyState === 'loading') {
        document.addEventListener('DOMContentLoaded', loadAll);
    }
})();
