// Functions that the pages and pop-ins of the Administration area call.

// Field pop-in (Administration/Views/Shared/EditorTemplates/FieldActionPopUp): the parameters of its lists' reads, for
// a field of the metadata type or of the association definition that the pop-in's hidden inputs name.
function filterElementType() {
    var dataType = $('#DataTypeId').data('kendoDropDownList');
    return {
        elementType: $('#MetadataTypeId').val() ? 'MetadataType' : 'AssociationDefinition',
        text: dataType && dataType.filterInput ? dataType.filterInput.val() : ''
    };
}

function filterMetadataType() {
    return { childMetadataTypeId: $('#MetadataTypeId').val() };
}

function filterFields() {
    return { parentMetadataTypeId: $('#SelectedMetadataTypeParentId').val(), currentMetadataTypeId: $('#MetadataTypeId').val(), currentFieldId: $('#Id').val() };
}

// The field category list, once read, tells its value to those who listen to its changes.
function dataBoundFieldCategoryDropDownList() {
    this.trigger('change');
}

// The chosen data type shows the inputs it needs: the list of values for a predefined list, the parent type and
// field for a parent's field (whose other properties do not apply).
function OnChangeDataType() {
    var type = this.dataItem() || {};
    var valueList = $('#SelectedValueListId').data('kendoDropDownList');
    var parentType = $('#SelectedMetadataTypeParentId').data('kendoDropDownList');
    var parentField = $('#SelectedParentFieldId').data('kendoDropDownList');
    var isList = type.ElementType === 'PredefinedList';
    var isParentField = type.ElementType === 'ReferenceField';
    cascadingOnInitialValue();
    valueList.wrapper.toggle(isList);
    $('#labelForValueList').toggle(isList);
    parentType.wrapper.toggle(isParentField);
    parentField.wrapper.toggle(isParentField);
    parentField.enable(isParentField);
    $('#labelForMetadataTypeParent, #labelForParentField').toggle(isParentField);
    $('.fieldProperties').toggle(!isParentField);
    initialValueDisplay(type.ElementType);
}

// The initial value: its input and its refresh option are shown while its use is checked.
function matrixProperties() {
    var used = $('#EnableInitialValueUsage').prop('checked');
    $('#labelForInitialValue, #textBoxForInitialValue').toggle(used).closest('li').toggle(used);
    $('#refreshInitialValueOnUpdate').toggle(used);
}

// When the initial value is no longer used, it is emptied and no longer refreshed.
function cascadingOnInitialValue() {
    if (!$('#EnableInitialValueUsage').prop('checked')) {
        $('#textBoxForInitialValue').val('');
        $('#RefreshInitialValueOnUpdate').prop('checked', false);
    }
    matrixProperties();
}

// Icons and attached files take no initial value; the other types do.
function initialValueDisplay(elementType) {
    var allowed = elementType !== 'Icon' && elementType !== 'FileAttachment';
    if (!allowed) {
        $('#EnableInitialValueUsage').prop('checked', false);
    }
    $('#EnableInitialValueUsage').closest('li').toggle(allowed);
    cascadingOnInitialValue();
}

// The delete button of a page with several grids is usable while rows of one of them are selected.
function DisabledWrappedButtonGrids(grids, button) {
    var selected = grids.some(function (grid) { return $(grid).find('tbody input.k-select-checkbox:checked').length > 0; });
    $(button).toggleClass('disableBtn', !selected);
}

// A grid in a pop-in takes the height left in it.
function resizeGridContentForPopin(gridSelector) {
    DefineHeightContent(null, gridSelector);
}

// The spinner of a spinner dialog (Views/Shared/_SpinnerDialog) while its job runs, as site.js's showSpinner.
function showSpinnerElement(popInName) {
    $('#' + popInName).css('cursor', 'progress');
}

function hideSpinnerElement(popInName) {
    $('#' + popInName).css('cursor', '');
}

// New association (AssociationsCommon/_AddAssociationElementDefinition): the link type names the ends of the
// association ("Source - Cible"), which head the lists of the two metadata types.
function onSelect(e) {
    var ends = (e.dataItem.AssociationLinkTypeLabelName || '').split(' - ');
    $('.firstSelect').text(ends[0]);
    $('.secondSelect').text(ends[1] || ends[0]);
}

function filterMetadataTypes() {
    return { selectedMetadataTypeId: $('#firstMetadata').val() };
}

// The association as AssociationsCommon's actions read it (AssociationStructureSaveViewModel).
function getAssociationModel() {
    return {
        AssociationLinkTypeId: $('#AssociationLinkTypes').val(),
        AssociationDefinitionLabelName: $('#nomAssociationDefinition').val(),
        AssociationDefinitionLabelDescription: $('#descriptionAssociationDefinition').val(),
        MetadataTypeIds: [{ MetadataTypeId: $('#firstMetadata').val() }, { MetadataTypeId: $('#secondMetadata').val() }]
    };
}

// The association is saved, then its page is opened.
function saveNewAssociation() {
    $.post(urlSaveAssociationElementDefinition, getAssociationModel(), function (result) {
        location.href = result.redirect + '/' + result.id;
    });
}
