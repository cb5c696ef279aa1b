// The graphs' functions, loaded by the pages that draw a graph (the meta-model's selection pop-in, the security tree).

// A graph's shapes: a node shows its label.
function visualTemplate(options) {
    return options.dataItem.Label;
}

// Security tree: the arrows move the graph, the graph is saved as PDF, the selected nodes are kept with the legend
// (the first shape), a node is found selected or by its id.
function arrowNavigation(e, diagram) {
    var moves = { 37: ['x', -1], 38: ['y', 1], 39: ['x', 1], 40: ['y', -1] };
    if (moves[e.keyCode]) {
        var pan = diagram.pan();
        pan[moves[e.keyCode][0]] += moves[e.keyCode][1] * 10;
        diagram.pan(pan);
    }
}

function saveAsPdf() {
    $('#diagram').data('kendoDiagram').saveAsPDF();
}

function keepSelectionAndLegend() {
    var diagram = $('#diagram').data('kendoDiagram');
    diagram.shapes.filter(function (shape, index) { return index > 0 && !shape.isSelected; }).forEach(function (shape) { diagram.remove(shape); });
}

function getSelectedNode() {
    return $('#diagram').data('kendoDiagram').shapes.filter(function (shape) { return shape.isSelected; })[0];
}

function getNodeById(id) {
    return $('#diagram').data('kendoDiagram').shapes.filter(function (shape) { return shape.dataItem.id === id; })[0];
}
