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
        var code = "var o='';with(data){";
        parts.forEach(function (part, index) {
            part = part.replace(/\u0000/g, '#');
            if (index % 2 === 0) {
                code += 'o+=' + JSON.stringify(part) + ';';
            } else if (part.charAt(0) === '=') {
                code += 'o+=(' + part.substring(1) + ');';
            } else if (part.charAt(0) === ':') {
                code += 'o+=encode(' + part.substring(1) + ');';
            } else {
                code += part;
            }
        });
        // A name that is neither the row's nor a page's global reads as empty (the row lacks that value).
        var names = function (target, key) {
            return key in target || !(key in window || key === 'o' || key === 'encode' || key === 'data');
        };
        return function (row) {
            try {
                var render = new Function('data', 'encode', code + '}return o;');
                return render(new Proxy(row, { has: names }), function (value) {
                    var span = document.createElement('span');
                    span.textContent = value == null ? '' : value;
                    return span.innerHTML;
                });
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

    function load(element) {
        if (element.getAttribute('data-loaded')) {
            return;
        }

        // A list that cascades from another is read for the other's value, again each time that value changes.
        var filters = [];
        var parent = document.getElementById(element.getAttribute('data-cascade-from'));
        if (parent) {
            if (!element.getAttribute('data-cascade-bound')) {
                element.setAttribute('data-cascade-bound', 'true');
                // jQuery's handler: a Kendo widget tells its change to the element through jQuery.
                jQuery(parent).on('change', function () {
                    element.removeAttribute('data-loaded');
                    load(element);
                });
            }
            if (!parent.value) {
                return;
            }
            filters.push({ field: parent.getAttribute('data-value-field'), operator: 'eq', value: parent.value });
        }

        element.setAttribute('data-loaded', 'true');
        var body = new URLSearchParams();
        var pageSize = element.getAttribute('data-page-size');
        if (pageSize) {
            body.append('page', '1');
            body.append('pageSize', pageSize);
        }

        var extra = window[element.getAttribute('data-read-data')];
        if (typeof extra === 'function') {
            var values = extra({ filter: { logic: 'and', filters: filters } }) || {};
            Object.keys(values).forEach(function (key) { append(body, key, values[key]); });
        }

        fetch(element.getAttribute('data-read-url'), { method: 'POST', body: body, credentials: 'same-origin' })
            .then(function (response) { return response.json(); })
            .then(function (result) {
                var data = rows(result);
                if (element.tagName === 'SELECT') {
                    var textField = element.getAttribute('data-text-field') || 'Text';
                    var valueField = element.getAttribute('data-value-field') || 'Value';
                    [].slice.call(element.options).forEach(function (option) {
                        if (option.value) {
                            option.remove();
                        }
                    });
                    data.forEach(function (item) {
                        var option = document.createElement('option');
                        var isObject = item !== null && typeof item === 'object';
                        option.value = isObject ? value(item, valueField) : item;
                        option.text = isObject ? value(item, textField) : item;
                        element.appendChild(option);
                    });
                    var widget = window.kendo && jQuery(element).data('kendoDropDownList');
                    if (widget) {
                        widget.setDataSource([].map.call(element.options, function (option) { return { text: option.text, value: option.value }; }));
                    } else if (window.kendo && element.classList.contains('k-dropdownlist')) {
                        jQuery(element).kendoDropDownList();
                    }
                    return;
                }

                // A list view draws each row with its client template.
                var templateId = element.getAttribute('data-template-id');
                if (templateId && document.getElementById(templateId)) {
                    element.innerHTML = data.map(template(document.getElementById(templateId).innerHTML)).join('');
                    return;
                }

                var body = element.querySelector('tbody');
                var headers = element.querySelectorAll('thead th');
                var fields = [].map.call(headers, function (th) { return th.getAttribute('data-field'); });
                var templates = [].map.call(headers, function (th) { return th.hasAttribute('data-template') ? template(th.getAttribute('data-template')) : null; });
                body.innerHTML = '';
                data.forEach(function (item) {
                    var row = document.createElement('tr');
                    (fields.length ? fields : Object.keys(item)).forEach(function (field, index) {
                        var cell = document.createElement('td');
                        var content = field ? value(item, field) : '';
                        if (templates[index]) {
                            cell.innerHTML = templates[index](item);
                        } else {
                            cell.textContent = content == null ? '' : content;
                        }
                        row.appendChild(cell);
                    });
                    body.appendChild(row);
                });
            });
    }

    // The windows, tab strips and drop-down lists rendered as plain HTML become the Kendo UI Core widgets that the pages'
    // scripts read with .data('kendoWindow'), .data('kendoTabStrip') and .data('kendoDropDownList'); a radio group (a
    // widget Kendo UI Core lacks) answers its checked value.
    function widgets() {
        if (!window.kendo) {
            return;
        }

        jQuery('div.k-window:not([data-role])').each(function () {
            var element = jQuery(this);
            // The window's frame is Kendo's: the element becomes its content.
            element.removeClass('k-window').kendoWindow({ visible: false, modal: true, title: element.attr('title') || false, content: element.attr('data-content-url') || null }).removeAttr('title');
        });
        jQuery('div.k-tabstrip:not([data-role])').each(function () {
            jQuery(this).kendoTabStrip().data('kendoTabStrip').select(0);
        });
        jQuery('select.k-dropdownlist:not([data-role]):not([data-read-url])').kendoDropDownList();
    }

    if (window.jQuery) {
        // Content that a page's request puts in the page gets its widgets too.
        jQuery(document).ajaxComplete(widgets);
        jQuery.fn.getKendoRadioGroup = function () {
            var list = this;
            return { value: function () { return list.find('input:checked').val(); } };
        };
    }

    function loadAll() {
        [].forEach.call(document.querySelectorAll('[data-read-url]'), load);
        widgets();
    }

    if (document.readyState === 'loading') {
        document.addEventListener('DOMContentLoaded', loadAll);
    } else {
        loadAll();
    }
})();
