// The scripts of the meta-model's selection pop-in (Views/Shared/Popins/_MetadataTypeSelection, which loads this file):
// its confirmation draws the graph of the checked metadata types (read from url) and closes the pop-in, as does its
// cancel button.
function initButtonForMetaModel(url) {
    var windowSelectMetadataType = $('#SelectMetadata').data('kendoWindow');
    $('#confirmMetadataTypeSelection').on('click', function () {
        var metadataTypeIds = $('.metadataType:checked').map(function () { return this.id; }).get();
        $.ajax({
            type: 'POST',
            url: url,
            data: { metadataTypeIds: metadataTypeIds },
            dataType: 'json',
            success: function (data) {
                jsonDataSource = data.nodes;
                jsonConnectionDataSource = data.links;
                initGraph();
                windowSelectMetadataType.close();
            }
        });
    });
    $('#cancelMetadataTypeSelection').on('click', function () {
        windowSelectMetadataType.close();
    });
}
