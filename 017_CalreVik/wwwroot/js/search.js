// Script of the search result pages (Views/Result: the result tabs' endless lists).

// A result tab's list takes the height left in the window and scrolls in it.
function defineEndlessScrollHeight() {
    $('.listViewResults').each(function () {
        DefineHeightContent(null, this);
    });
}
