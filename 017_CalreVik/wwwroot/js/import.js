// Functions that the pages of the Import area call.

// The fields of a connection step (or pop-in) that must be filled (marked required): true while one of them is empty.
function hasMandatoryFieldEmptyForStep(containerId) {
    return $(containerId).find('[required]').filter(function () { return !$(this).val(); }).length > 0;
}

// The ids of the rows selected in a grid, separated by commas (as the schedules' actions read them).
function getElementsSelectedInGridAsString(gridId) {
    return getElementsSelectedInGrid(gridId).join(',');
}
