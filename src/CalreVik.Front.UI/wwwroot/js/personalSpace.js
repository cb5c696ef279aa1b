// Personal space pages (PersonalSpace/UserImpactAnalysis, UserFavorites, UserExport, UserApiToken).

// The user's impact analyses grid: after a "select all", the rows that cannot be selected (their box is disabled,
// the analyses the user may not delete) stay unselected.
function manageSelectAllWithUnselectableItems(gridId) {
    $('#' + gridId + ' tbody tr').has('input[type=checkbox]:disabled')
        .removeClass('k-selected k-state-selected').find('input[type=checkbox]').prop('checked', false);
}
