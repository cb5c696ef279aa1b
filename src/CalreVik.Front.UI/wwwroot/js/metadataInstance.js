// Script of the metadata item's page (AdvancedModule Metadata/MetadataInstanceAction, MetadataInstanceCreate, and the
// portal's page): display modes, validation and the editors' initial values of its form #save-metadata-instance.

// Autocomplete of the fields' editors; on the portal's page it completes from the portal.
var autoComplete = { fromPortal: false };

// Edit mode: the form's inputs can be changed and the save button shows; read-only mode: the inputs are locked and the
// edit button shows.
function EnableEditMode() {
    $('#save-metadata-instance :input').prop('disabled', false);
    $('#save-instance').show();
    $('#metadata-edit-btn').hide();
}

function EnableReadOnlyMode() {
    $('#save-metadata-instance :input:not([type=hidden])').prop('disabled', true);
    $('#save-instance').hide();
    $('#metadata-edit-btn').show();
}

// The form's validator (kendoValidator), read by the save: the required fields must be filled.
function loadFieldValueValidation(formSelector) {
    $(formSelector).kendoValidator({
        messages: { required: metadataInstanceActionValidation.requiredFieldValidationMessage }
    });
}

// The rich text editors whose value is still the field's initial value (FieldValue.IsInitialValue) show it greyed
// and in italics.
function initialValueEditors() {
    return $('textarea.k-editor').filter(function () {
        return $('#' + this.id.replace(/StringValue$/, 'IsInitialValue')).val() === 'True';
    });
}

function colorKendoEditorInitialValues() {
    initialValueEditors().css('color', 'grey');
}

function styleKendoEditorInitialValues() {
    initialValueEditors().css('font-style', 'italic');
}

// The favourite button (_FavoriteAction): adds the item to the user's favourites, or removes it, and tells the result.
function toggleFavorites(metadataId) {
    var icon = $('#favorite-icon-' + metadataId);
    var isFavorite = icon.attr('data-isfavorite') === 'true';
    $.post('/Common/Favorite/' + (isFavorite ? 'RemoveMetadataFromFavorites' : 'AddMetadataToFavorites'), { metadataId: metadataId }, function (notifications) {
        loadNotification(notifications);
        if (notifications.length && notifications[0].Type === 'success') {
            icon.attr('data-isfavorite', String(!isFavorite))
                .toggleClass('fa-light-bookmark-heart-tr', isFavorite).toggleClass('fa-solid-bookmark-heart-tr', !isFavorite);
            // The button's tooltip tells the new state: the label after an addition, the label after a removal.
            icon.closest('.kendo-button-tooltip').attr('data-tooltip', isFavorite ? favoriteLabel.RemoveMetadataFromFavoritesButtonTooltip : favoriteLabel.AddMetadataToFavoritesButtonTooltip);
        }
    });
}
