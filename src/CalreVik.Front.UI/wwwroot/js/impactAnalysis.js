// Impact analysis page (ImpactAnalysis/ImpactAnalysis/ImpactAnalysis, IndexGoJS): the diagram (GoJS, from npm) of a
// metadata item, its neighbours and their associations; the page's script fills it, saves it as an impact analysis
// instance and loads a saved one.

// The properties panel beside the diagram (#Properties, 0 wide) opens to the width the page leaves it (the graph takes 65%).
document.head.insertAdjacentHTML('beforeend', '<style>#Properties.impact-analysis-properties-show { width: 35% !important; overflow: auto; }</style>');

var myDiagram = null;
var editPropertiesView = false;
var showPropertiesView = false;
// Links of a loaded instance, added once their nodes are there; keys of the nodes of the instance being loaded.
var impactAnalysisImport = { links: [], keys: null };

// A node of the diagram from a node of the server's graph (GraphNodeModel: Id "M<metadata id>", Label, Color, Icon...).
function impactAnalysisNodeData(node) {
    return $.extend({}, node, { key: node.Id || node.Key, isGroup: false });
}

// A link of the diagram from a link of the server's graph (GraphLinkModel) or of a saved instance (ImpactAnalysisLinkData).
function impactAnalysisLinkData(link) {
    return $.extend({}, link, {
        key: link.AssociationId !== undefined ? link.AssociationId : link.Id,
        from: link.From,
        to: link.To,
        label: link.AssociationLabelName || link.TypeName || link.LinkTypeLabel || ''
    });
}

function createGraph(rootNode, deepness, searchDirection, limitChildren) {
    if (myDiagram) {
        myDiagram.div = null;
    }
    // The diagram and the properties panel take the height left in the window.
    var container = $('#container');
    container.css('height', Math.max(window.innerHeight - container.offset().top, 500));
    myDiagram = new go.Diagram('myDiagramDiv', {
        layout: new go.LayeredDigraphLayout({ direction: 0, layerSpacing: 60 }),
        'undoManager.isEnabled': true,
        model: new go.GraphLinksModel({ nodeKeyProperty: 'key', linkKeyProperty: 'key' })
    });
    myDiagram.nodeTemplate = new go.Node('Auto', { doubleClick: function (e, node) { expandNode(node.data); } })
        .bind('visible')
        .add(
            new go.Shape('RoundedRectangle', { stroke: '#666', fill: '#66b4f0' }).bind('fill', 'Color'),
            new go.Panel('Horizontal', { margin: 6 }).add(
                new go.Picture({ width: 20, height: 20, margin: new go.Margin(0, 6, 0, 0) }).bind('source', 'Icon'),
                new go.TextBlock({ stroke: 'white', font: '13px sans-serif' }).bind('text', 'Label'),
                new go.TextBlock('+', { stroke: 'white', font: 'bold 14px sans-serif', margin: new go.Margin(0, 0, 0, 6), visible: false }).bind('visible', 'canExpand')));
    myDiagram.linkTemplate = new go.Link({ corner: 5 })
        .add(
            new go.Shape({ stroke: '#555' }),
            new go.Shape({ toArrow: 'Standard', fill: '#555', stroke: null }),
            new go.TextBlock({ segmentOffset: new go.Point(0, -10), font: '11px sans-serif' }).bind('text', 'label'));
    // A click on an element shows its properties (the item's or the association's form) beside the diagram.
    myDiagram.addDiagramListener('ObjectSingleClicked', function (e) {
        showPropertiesView = true;
        displayPropertiesElement(e.subject.part);
    });
    myDiagram.addDiagramListener('BackgroundSingleClicked', function () {
        showPropertiesView = false;
    });
    // The diagram's context menu is the page's menu (#context-menu-diagram), with the actions the page can run.
    var menu = document.getElementById('context-menu-diagram');
    menu.style.display = 'none';
    myDiagram.contextMenu = new go.HTMLInfo({
        show: function (obj, diagram) {
            $(menu).children('li').each(function () {
                var action = ($(this).attr('onpointerdown') || '').replace(/\(.*$/, '');
                $(this).toggle(typeof window[action] === 'function');
            });
            var point = diagram.lastInput.viewPoint;
            $(menu).css({ display: 'block', position: 'absolute', left: point.x + 5, top: point.y, zIndex: 1000 });
        },
        hide: function () {
            menu.style.display = 'none';
        }
    });
    $(menu).on('pointerdown', 'li', function () {
        setTimeout(function () { myDiagram.currentTool.doCancel(); }, 0);
    });
    myDiagram.addDiagramListener('ViewportBoundsChanged', function () {
        if (typeof managePercentZoom === 'function') {
            managePercentZoom();
        }
    });
    if (rootNode) {
        addNodeToDiagram(rootNode, false);
    }
}

function addNodeToDiagram(node, fromUser, parentChildAssociationRegroup) {
    var data = impactAnalysisNodeData(node);
    if (!myDiagram.model.findNodeDataForKey(data.key)) {
        myDiagram.model.addNodeData(data);
    }
    if (impactAnalysisImport.keys) {
        impactAnalysisImport.keys.push(data.key);
    }
    if (fromUser) {
        myDiagram.select(myDiagram.findNodeForKey(data.key));
    }
}

function manageLinkFromNavigation(link, parentChildAssociationRegroup) {
    var data = impactAnalysisLinkData(link);
    if (!myDiagram.model.findLinkDataForKey(data.key)) {
        myDiagram.model.addLinkData(data);
    }
}

function findLinkFromKey(key) {
    return myDiagram.findLinkForKey(Number(key));
}

function refreshNodesProperties() {
    UpdateExpandPossibilityForEachNode();
    refreshLegend();
    myDiagram.updateAllTargetBindings();
}

// A node can be expanded while the items before or after it (MetadataPrevious, MetadataAfter) are not all on the diagram.
function UpdateExpandPossibilityForEachNode() {
    if (impactAnalysisImport.keys) {
        // A saved instance was loaded: the diagram holds its nodes only, then its links.
        var loaded = impactAnalysisImport.keys;
        myDiagram.model.nodeDataArray.filter(function (data) { return loaded.indexOf(data.key) < 0; })
            .forEach(function (data) { myDiagram.model.removeNodeData(data); });
        impactAnalysisImport.links.forEach(manageLinkFromNavigation);
        impactAnalysisImport = { links: [], keys: null };
    }
    myDiagram.model.commit(function (model) {
        model.nodeDataArray.forEach(function (data) {
            var neighbours = (data.MetadataPrevious || []).concat(data.MetadataAfter || []);
            model.set(data, 'canExpand', neighbours.some(function (key) { return !model.findNodeDataForKey(key); }));
        });
    }, 'expand possibility');
}

// A double click on a node adds its neighbours (the graph of depth 1 around its item) to the diagram.
function expandNode(data) {
    if (!data.canExpand || !/^M\d+$/.test(data.key)) {
        return;
    }
    showSpinner();
    $.post(impactAnalysisUrlAction.UrlActionRetrieveNeighbors, {
        metadataId: data.key.substring(1), metadataTypeIds: JSON.stringify(metadataTypeIdsSelected), deepness: 1, limitChildren: 20, displayLegend: false
    }, function (result) {
        myDiagram.model.commit(function () {
            (result.nodes || []).forEach(function (node) { addNodeToDiagram(node, false); });
            (result.links || []).forEach(function (link) { manageLinkFromNavigation(link); });
        }, 'expand');
        refreshNodesProperties();
        hideSpinner();
    });
}

// The legend (the node "Legend" of the graph) lists the metadata types of the items on the diagram.
function refreshLegend() {
    var legend = myDiagram.model.findNodeDataForKey('Legend');
    if (!legend) {
        return;
    }
    var typeIds = [];
    myDiagram.model.nodeDataArray.forEach(function (data) {
        if (data.MetadataTypeId && typeIds.indexOf(Number(data.MetadataTypeId)) < 0) {
            typeIds.push(Number(data.MetadataTypeId));
        }
    });
    $.post(impactAnalysisUrlAction.UrlActionRetrieveTypeForLegend, { metadataTypeIds: typeIds }, function (types) {
        myDiagram.model.setDataProperty(legend, 'Label', types.map(function (type) { return type.Label; }).join('\n'));
    });
}

function maskOrDisplayLegend(hide) {
    var legend = myDiagram.findNodeForKey('Legend');
    if (legend) {
        myDiagram.model.setDataProperty(legend.data, 'visible', hide === true ? false : !legend.visible);
    }
}

// The overview (#overview) of the whole diagram.
function setOverviewDisplay(hide) {
    var overview = $('#overview');
    var show = hide === true ? false : overview.hasClass('overview-hidden');
    if (show && !overview.data('overview')) {
        overview.css({ width: 200, height: 150 });
        overview.data('overview', new go.Overview('overview', { observed: myDiagram }));
    }
    overview.toggleClass('overview-hidden', !show).toggle(show);
}

// "Crop": only the selected items (and the links between them) stay on the diagram.
function keepOnlySelection() {
    if (myDiagram.selection.count === 0) {
        return;
    }
    var kept = [];
    myDiagram.selection.each(function (part) {
        if (part instanceof go.Node) {
            kept.push(part.key);
        }
    });
    myDiagram.model.commit(function (model) {
        model.nodeDataArray.filter(function (data) { return kept.indexOf(data.key) < 0 && data.key !== 'Legend'; })
            .forEach(function (data) { model.removeNodeData(data); });
    }, 'crop');
    UpdateExpandPossibilityForEachNode();
}

// An item deleted from the properties panel (_MetadataInstanceDeleteButton) leaves the diagram with its links; deleted with
// its descendants, the items after it on the diagram (its tree children, down the links from it) leave with it.
function deleteNodeInDiagram(metadataId, deleteDescendants) {
    var node = myDiagram.findNodeForKey('M' + metadataId);
    if (!node) {
        return;
    }
    var parts = deleteDescendants ? node.findTreeParts() : new go.List().add(node);
    myDiagram.model.commit(function (model) {
        parts.each(function (part) {
            if (part instanceof go.Node) {
                part.findLinksConnected().each(function (link) { model.removeLinkData(link.data); });
                model.removeNodeData(part.data);
            }
        });
    }, 'delete');
    UpdateExpandPossibilityForEachNode();
}

// The diagram is saved as an impact analysis instance (ImpactAnalysisInstanceAction binds ImpactAnalysisInstanceViewModel):
// the nodes with their position, the links, and the parameters; a new instance when saved "as".
function exportElementsForSave(metadataId, metadataTypeIds, domainIds, linkLabelDisplayMode, description, publish, saveAs, onlyInformation) {
    var form = new URLSearchParams();
    if (!saveAs && actualImpactAnalysisId) {
        form.append('Id', actualImpactAnalysisId);
    }
    form.append('MetadataId', metadataId);
    form.append('Description', description || '');
    form.append('Published', publish ? 'true' : 'false');
    form.append('saveOnlyInformation', onlyInformation ? 'true' : 'false');
    (metadataTypeIds || []).forEach(function (id, i) { form.append('MetadataTypeIds[' + i + ']', id); });
    (domainIds || []).forEach(function (id, i) { form.append('DomainIds[' + i + ']', id); });
    var n = 0;
    myDiagram.nodes.each(function (node) {
        var i = n++;
        var data = node.data;
        form.append('Nodes[' + i + '].Key', data.key);
        form.append('Nodes[' + i + '].Name', data.Label || '');
        form.append('Nodes[' + i + '].Color', data.Color || '');
        form.append('Nodes[' + i + '].Icon', data.Icon || '');
        form.append('Nodes[' + i + '].MetadataTypeId', data.MetadataTypeId || '');
        form.append('Nodes[' + i + '].DomainId', data.DomainId || '');
        form.append('Nodes[' + i + '].Position', go.Point.stringify(node.location));
    });
    var i = 0;
    myDiagram.links.each(function (link) {
        var data = link.data;
        form.append('Links[' + i + '].Id', data.key > 0 ? data.key : 0);
        form.append('Links[' + i + '].From', data.from);
        form.append('Links[' + i + '].To', data.to);
        form.append('Links[' + i + '].TypeName', data.label || '');
        form.append('Links[' + i + '].Category', 'SourceTarget');
        i++;
    });
    showSpinner();
    fetch(impactAnalysisUrlAction.UrlActionSaveDiagram, { method: 'POST', body: form, credentials: 'same-origin' })
        .then(function (response) { return response.json(); })
        .then(function (result) {
            hideSpinner();
            loadNotification([{ NameEntity: '', Message: result.Result, Type: result.Type }]);
            if (result.Type === 'success') {
                actualImpactAnalysisId = result.ImpactAnalysisInstanceId;
                makeSaveBtnVisibleOrNot(true);
                makeDetailsBtnVisible(true);
                editPropertiesView = false;
                closePropertiesView();
            }
        }, function () {
            hideSpinner();
            manageNotificationForImpactAnalysis();
        });
}

function manageNotificationForImpactAnalysis() {
    loadNotification([{ NameEntity: '', Message: impactAnalysisNotificationMessage.ErrorImpactAnalysisAction, Type: 'error' }]);
}

// Loading of a saved instance (the page's importDiagram): its nodes replace the diagram's, then its links are drawn.
function importLinkFromDiagramLoaded(link) {
    impactAnalysisImport.keys = impactAnalysisImport.keys || [];
    impactAnalysisImport.links.push(link);
}

function importNodeFormDiagramLoaded(originNode, node) {
    impactAnalysisImport.keys = impactAnalysisImport.keys || [];
    addNodeToDiagram(node, false);
}

function importGroupNodeFromDiagramLoaded(group) {
    impactAnalysisImport.keys = impactAnalysisImport.keys || [];
    addNodeToDiagram($.extend({ Label: group.Name }, group), false);
}

function importLimitGhildGroupFromDiagramLoaded(group) {
    importGroupNodeFromDiagramLoaded(group);
}

function importLogicalGroup(group) {
    importGroupNodeFromDiagramLoaded(group);
}

function importAnnotation(annotation) {
    importGroupNodeFromDiagramLoaded(annotation);
}

function makeNodeAsReferenceData(node, isReferenceData) {
    var data = myDiagram.model.findNodeDataForKey(node.key || node.Key || node);
    if (data) {
        myDiagram.model.setDataProperty(data, 'IsReferenceData', isReferenceData);
    }
}

// The parameters of the loaded instance become the page's (used by its next save and its parameter panel).
function ApplyParameters(domainIds, metadataTypeIds, linkLabelDisplayMode) {
    domainIdsSelected = domainIds || domainIdsSelected;
    metadataTypeIdsSelected = metadataTypeIds || metadataTypeIdsSelected;
    linkLabelDisplayModeSelected = linkLabelDisplayMode || linkLabelDisplayModeSelected;
}

// The pop-ins opened from the properties panel are closed before it shows another element.
function removeDuplicateReferenceDataPopin() {
    $('#content-properties [data-role=window]').each(function () {
        $(this).data('kendoWindow').destroy();
    });
}

function DefineHeightContentForPropertiesViewForImpactAnalysis() {
    DefineHeightContent('#Properties', '#content-properties');
}

// The item form of the properties panel (ImpactAnalysisMetadata) is saved; a new item joins the diagram.
function saveMetadataInstanceImpactAnalysis(editMode) {
    var form = $('#save-metadata-instance')[0];
    showSpinner();
    $.ajax({
        url: impactAnalysisUrlAction.UrlActionSaveMetadata, type: 'POST', data: new FormData(form), contentType: false, processData: false,
        success: function (model) {
            hideSpinner();
            if (!model || !model.Id) {
                loadNotification([{ NameEntity: '', Message: editMode ? impactAnalysisNotificationMessage.UpdateError : impactAnalysisNotificationMessage.AddError, Type: 'error' }]);
                return;
            }
            $.post('/ImpactAnalysis/ImpactAnalysisMetadata/GetMetadataInstanceToImport', { metadataInstanceId: model.Id }, function (data) {
                addNodeToDiagram({
                    Id: 'M' + data.IdMetadataInstance, MetadataTypeId: String(data.IdMetadataType), Label: data.Label, Color: data.Color, Icon: data.Icon,
                    DomainId: String(data.IdDomain), MetadataPrevious: data.MetadataBefore, MetadataAfter: data.MetadataAfter, UrlProvider: data.UrlProvider
                }, !editMode);
                refreshNodesProperties();
                loadNotification([{ NameEntity: data.Label, Message: editMode ? impactAnalysisNotificationMessage.UpdateSuccess : impactAnalysisNotificationMessage.AddSuccess, Type: 'success' }]);
                editPropertiesView = false;
                closePropertiesView();
            });
        },
        error: function () {
            hideSpinner();
            manageNotificationForImpactAnalysis();
        }
    });
}

// The ids of the metadata items on the diagram (the export pop-in exports them).
function getAllNodeIds() {
    return myDiagram.model.nodeDataArray.filter(function (data) { return /^M\d+$/.test(data.key); })
        .map(function (data) { return Number(data.key.substring(1)); });
}
