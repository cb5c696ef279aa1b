// Stand-in of Kendo UI's expansion panel module (kendo.expansionpanel.min.js), which Kendo UI Core does not hold; the
// build puts it where the help panel's view (Views/Shared/_HelpPanel) loads it from. It is empty: the help panel's cards
// open and close with Bootstrap's collapse and call nothing of it, and the stand-in's ExpansionPanel helper renders a
// <details> element, which the browser opens and closes itself.
