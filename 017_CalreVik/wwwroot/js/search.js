// Script of the search result pages (Views/Result: the result tabs' endless lists).

// A result tab's list takes the height left in the window and scrolls in it.
function defineEndlessScrollHeight() {
    $('.listViewResults').each(function () {
        DefineHeightContent(null, this);
    });
}

// The advanced search's results take the height left under its filters.
function DefineHeightResult() {
    DefineHeightContent(null, '#div-result');
}
