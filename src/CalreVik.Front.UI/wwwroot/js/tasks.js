// Tasks of a metadata item (Common/MetadataTasks/GetTasksForMetadata, the item page's tasks tab): the creation section,
// the list and its deletion, and the tab's indicator.

// The "new task" link opens the creation section, which its cancel and its save close again.
function showTaskCreationSection() {
    $('#taskCreationSection').show();
    $('#showTaskCreationSection').hide();
}

function hideTaskCreationSection() {
    $('#taskCreationSection').hide();
    $('#showTaskCreationSection').show();
}

// The list shows the tasks, or the "no task" message when there is none.
function manageDisplayingTasks(hasTasks) {
    $('#tasks-list').toggleClass('d-none', !hasTasks);
    $('#no-task-content').toggleClass('d-none', hasTasks).toggleClass('d-flex', !hasTasks);
}

var metadataTasksManagement = {
    // The tasks tab's indicator shows while the item has tasks.
    refreshTasksTabIndicator: function () {
        var tab = $('[aria-controls=tabstripTasks]');
        tab.find('.tabstrip-item-indicator').toggle($('#tblTasks').children().length > 0);
    }
};

// The task named in the deletion form (#deletetionTasksForm, filled by the page's deleteTask) is deleted.
function ConfirmDeleteTask() {
    var form = $('#deletetionTasksForm');
    $.post(form.attr('action'), form.serialize(), function (result) {
        loadNotification(result.Notifications);
        if (result.Notifications.length && result.Notifications[0].Type === 'success') {
            $('#taskContent_' + result.TaskId).remove();
            manageDisplayingTasks($('#tblTasks').children().length > 0);
            metadataTasksManagement.refreshTasksTabIndicator();
        }
    });
}

// A task's edit button (edit-task_{id}) shows the task's editor and its save and cancel buttons in place of its content.
function showTaskEditorSection(id) {
    var taskId = id.split('_')[1];
    $('#task-content-readonly_' + taskId + ', #edit-task_' + taskId).hide();
    $('#task-content-editor_' + taskId + ', #update-task_' + taskId + ', #cancel-task_' + taskId).show();
}
