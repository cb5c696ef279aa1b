// Site script of the layouts: the functions that the menu, the right menu and the pages' scripts call on every screen.

// Forms' validation (jQuery Validation, for the wizards' $(form).valid()) applies the model's rules (data-val): a required
// attribute alone is left to the pages' own checks (the item form's validator, the connection steps).
$.validator.setDefaults({ ignore: function () { return $(this).is(':hidden') || (this.hasAttribute('required') && !this.hasAttribute('data-val')); } });

// Left menu (Views/Shared/Components/Menu): its collapsed state is kept in the browser's storage, and the menu
// shows the second-level menu (#submenufor-<id>) of the first-level icon (#mainmenu-<id>) that was chosen.
function setValueCollapseMenuInStorage(isCollapsed) {
    localStorage.setItem('collapseMenu', isCollapsed === true || isCollapsed === 'true');
}

function getValueCollapseMenuInStorage() {
    return localStorage.getItem('collapseMenu') === 'true';
}

function collapseSideMenu(toCollapse) {
    $('#sidebar').toggleClass('sidemenu-collapsed', toCollapse);
    $('#submenus').toggle(!toCollapse);
    $('#iconCollapseMenu').toggleClass('fa-angle-left', !toCollapse).toggleClass('fa-angle-right', toCollapse);
}

function forceCollapseMenu() {
    collapseSideMenu(true);
}

function forceExpandMenu() {
    collapseSideMenu(false);
}

var currentMenuPath = { level1: null };

var menu = {
    // True while the menu is open only because an icon was clicked in the collapsed menu.
    clickedMenu: false,

    ShowSubMenu: function (id) {
        currentMenuPath.level1 = id;
        $('#submenus > .submenu').hide();
        $('#submenufor-' + id).show();
        $('[data-menu="icon"]').removeClass('active');
        $('#mainmenu-' + id).addClass('active');
        menu.ResizeSubMenu(id);
    },

    // The second-level menu of the current page's entry is shown, the entry's group opened and the entry marked.
    ShowActivePage: function () {
        var link = menu.ActiveCurrentMenu();
        if (link) {
            link.closest('.accordion-content').add('#submenufor-' + currentMenuPath.level2).show();
            menu.ShowSubMenu(currentMenuPath.level1);
        } else {
            $('#submenus > .submenu').hide();
        }
    },

    // Marks the current page's entry and the first-level icon of its menu; answers the entry. The entry is the one the
    // menu component wrote in currentMenuPath (level3, or a breadcrumb with its first-level menu alone), else the link
    // to the page's address.
    ActiveCurrentMenu: function () {
        var link = $('#submenu-' + currentMenuPath.level3);
        if (!currentMenuPath.level3 && !currentMenuPath.breadcrumb) {
            link = $('#submenus a[href]').filter(function () {
                return this.pathname + this.search === location.pathname + location.search;
            }).first();
            if (!link.length) {
                return null;
            }
            currentMenuPath.level1 = link.closest('#submenus > .submenu').attr('id').replace('submenufor-', '');
        }
        link.addClass('active');
        $('#mainmenu-' + currentMenuPath.level1).addClass('active');
        return link;
    },

    // The arrows above and below the first-level icons show when the list can scroll that way.
    ManageIconScrollableMenu: function () {
        var list = document.getElementById('nav-menu');
        if (list) {
            $('#caret-up-menu-scroll-icon').toggle(list.scrollTop > 0);
            $('#caret-down-menu-scroll-icon').toggle(list.scrollTop + list.clientHeight < list.scrollHeight);
        }
    },

    ResizeNavMenu: function () {
        var list = $('#nav-menu');
        if (list.length) {
            list.css({ maxHeight: window.innerHeight - list.offset().top, overflowY: 'auto' });
            menu.ManageIconScrollableMenu();
        }
    },

    ResizeSubMenu: function (id) {
        var submenu = $('#submenufor-' + id);
        if (submenu.is(':visible')) {
            submenu.css({ maxHeight: window.innerHeight - submenu.offset().top, overflowY: 'auto' });
        }
    },

    // The portal's menu (its metadata types, hierarchies and tags) is loaded again after a change to it.
    LoadPortalMenu: function () {
        $('#portalMenuContainer').load(actionUrls.GetPortalMenuContent);
    }
};

$(function () {
    $('[data-menu="icon"]:not([href])').css('cursor', 'pointer').on('click', function () {
        if ($('#sidebar').hasClass('sidemenu-collapsed')) {
            menu.clickedMenu = true;
            collapseSideMenu(false);
        }
        menu.ShowSubMenu(this.id.replace('mainmenu-', ''));
    });
    $('#submenus').on('click', '.accordion-toggle', function () {
        $(this).next('.accordion-content').toggle();
    });
});

// Profile of the user: the profile menu's "my profile" link opens the profile pop-in, its close button closes it.
var profileUser = {
    displayProfileUser: function (e) {
        if (e) {
            e.preventDefault();
        }
        var popin = $('#profileUserPopin');
        if (popin.is(':visible')) {
            popin.hide();
            return;
        }
        if (!popin.length) {
            popin = $('<div id="profileUserPopin" class="popin"></div>').appendTo('main');
        }
        popin.load($('#openProfileUser').attr('href'), function () {
            popin.show();
        });
    },

    // After the user's roles changed, the profile menu (current role and domain) is read again.
    reloadRolesAndDomains: function () {
        $('#profile-user-menu').parent().load(location.href + ' #profile-user-menu');
    }
};

// The buttons' tooltip (data-tooltip) under the given element.
function prepareButtonTooltips(selector) {
    $(selector).find('[data-tooltip]').addBack('[data-tooltip]').each(function () {
        $(this).attr('title', $(this).data('tooltip')).tooltip();
    });
}

// The pictures' tooltip (data-tooltip) under the given element.
function preparePictureTooltips(selector) {
    prepareButtonTooltips(selector);
}

// When a page's content scrolls, the tooltips and the drop-down lists opened in it close.
function scrollEventAction() {
    $('[data-original-title]').tooltip('hide');
    $(this).find('[data-role=dropdownlist]').each(function () {
        $(this).data('kendoDropDownList').close();
    });
}

// Spinner shown while a page's request runs.
function showSpinner() {
    $('body').css('cursor', 'progress');
}

function hideSpinner() {
    $('body').css('cursor', '');
}

// Heights: a page's content (and the grids in it) takes the height left in the window and scrolls in it.
function DefineHeightContent(containerSelector, contentSelector) {
    var content = $(contentSelector);
    if (content.length) {
        content.css({ maxHeight: Math.max(window.innerHeight - content.offset().top, 300), overflowY: 'auto' });
    }
}

function defineHeightForGridScrollable() {
    $('.k-grid').each(function () {
        DefineHeightContent(null, this);
    });
}

// The rows of a grid dragged to a new place (a Sortable on its rows): no drag hint, a faded copy of the row where it will
// drop, and the row moved in the grid's data source to the place it was dropped at.
var gridSortable = {
    noHint: $.noop,
    placeholder: function (element) {
        return element.clone().addClass('k-state-hover').css('opacity', 0.65);
    },
    reorder: function (e, grid) {
        var dataItem = grid.dataSource.at(e.oldIndex);
        grid.dataSource.remove(dataItem);
        grid.dataSource.insert(e.newIndex, dataItem);
    }
};

function DefineTabstripWithGridHeight() {
    defineHeightForGridScrollable();
}

function DefineTabstripHeight() {
    $('.k-tabstrip').each(function () {
        DefineHeightContent(null, this);
    });
}

// Each browser tab has its own navigation history on the server (NavigationHistoryMiddleware reads the tab's id from
// the query string): the id is kept in the tab's session storage and added to the address a page goes to.
function addTabIdToUrl(url) {
    var tabId = sessionStorage.getItem('tabId');
    if (!tabId) {
        tabId = Date.now().toString(36) + Math.random().toString(36).substring(2);
        sessionStorage.setItem('tabId', tabId);
    }
    var address = new URL(url, location.href);
    address.searchParams.set('tabId', tabId);
    return address.pathname + address.search + address.hash;
}

// The right menu's preview of a metadata item (MetadataPreview/MetadataInstancePreviewAction), shown when a search
// result or a list's row is clicked.
function showMetadataPreview(metadataId, menuKey) {
    $('#metadataPreviewSpinner').show();
    $('#metadataPreviewCol').load(metadataPreviewUrlAction.UrlActionLoadPreview, { id: metadataId, menuKey: menuKey }, function () {
        $('#metadataPreviewSpinner').hide();
        $('#metadataPreviewCol').show();
    });
}

// A page's save icon (#saveBtn.btnSave, as the domain page's) posts the page's form (form.saveForm).
$(document).on('click', '#saveBtn.btnSave', function () {
    $('form.saveForm').trigger('submit');
});

// A page's content above its action buttons (the metadata page, with its workflow state) takes the height left.
function defineHeightForContentWithBtn() {
    defineHeightForGridScrollable();
}

// The time spent on a page is added to the user's session (statisticUrlAction of _Resources, Navigation/SaveDurationSession)
// when the page is left, so the usage statistics count the connection time.
var pageShownAt = Date.now();
window.addEventListener('pagehide', function () {
    if (window.statisticUrlAction) {
        fetch(statisticUrlAction.UrlActionSaveDuration, { method: 'PUT', body: new URLSearchParams({ duration: Math.round((Date.now() - pageShownAt) / 1000) }),
            credentials: 'same-origin', keepalive: true });
    }
});

// The search bar's suggestions (Common/AutoComplete/AutoCompleteMetadata): from three letters typed it lists the items
// whose name starts with them; choosing one opens its page. Enter without a highlighted suggestion still searches (the
// suggestions' list would keep it).
$(function () {
    $('#searchBar [name=content]').each(function () {
        var input = $(this);
        input.on('keydown', function (e) {
            var suggestions = input.data('kendoAutoComplete');
            if (e.key === 'Enter' && !suggestions.listView.focus()) {
                suggestions.close();
                e.stopImmediatePropagation();
            }
        });
        input.kendoAutoComplete({
            minLength: 3,
            dataTextField: 'Label',
            dataSource: {
                serverFiltering: true,
                transport: { read: { url: AutoComplete.metadata, data: function () { return { search: input.val() }; } } }
            },
            select: function (e) {
                location.href = addTabIdToUrl(actionUrls.GetMetadataInstance + '?id=' + this.dataItem(e.item).Id);
            }
        });
    });
});

// A dialog of the pages (_ConfirmPopin, _SpinnerDialog) is shown by its name.
function showDialog(name) { document.getElementById(name).style.display = 'block'; }
