// Tasks (PersonalSpace/UserTasks, Organization/TasksManagement, the task editor of a metadata item).
