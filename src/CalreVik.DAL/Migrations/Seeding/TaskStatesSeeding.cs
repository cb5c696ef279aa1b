/*
 * Seeds the translation groups for tasks and task states, then five task states, each followed by
 * its French and English translation. InnerExecute creates both groups before any state
 * translation is written. Each state record returned by GetOrCreateTaskState is handed straight to
 * CreateTranslation, which keys the translation on that record's InternalName.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using System;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class TaskStatesSeeding : DataSeedingBase
    {
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        private readonly ITaskStatesSeedingOperations _taskStatesSeedingOperations;


        public TaskStatesSeeding(CalreVikContextProvider contextProvider, ITranslationSeedingOperations translationSeedingOperations, ITaskStatesSeedingOperations taskStatesSeedingOperations) : base(contextProvider)
        {
            _translationSeedingOperations = translationSeedingOperations;
            _taskStatesSeedingOperations = taskStatesSeedingOperations;
        }


        protected override void InnerExecute()
        {
            // Groupes par défaut pour la gestion des états de tache : "Entities.Tasks" et "Entities.TaskState"
            _translationSeedingOperations.GetOrCreateGroup("Entities.Tasks", "Translations for tasks", _translationSeedingOperations.GetTypeEntities(), true);
            _translationSeedingOperations.GetOrCreateGroup("Entities.TaskState", "Translations for task states", _translationSeedingOperations.GetTypeEntities(), true);

            // Of the five states, only Created passes true as the first flag and only Closed
            // passes true as the second; the other three pass false for both.
            TaskStatesRecord createdTaskState = _taskStatesSeedingOperations.GetOrCreateTaskState("Created", "Created", true, false);
            CreateTranslation(createdTaskState, "Créée", "Created", "Tâche créée", "Task created");

            TaskStatesRecord inProgressTaskState = _taskStatesSeedingOperations.GetOrCreateTaskState("In Progress", "Tsk In Progress", false, false);
            CreateTranslation(inProgressTaskState, "En cours", "In progress", "Tâche en cours", "Task in progress");

            TaskStatesRecord finishedWorkTaskState = _taskStatesSeedingOperations.GetOrCreateTaskState("Finished", "Task finished", false, false);
            CreateTranslation(finishedWorkTaskState, "Terminée", "Finished", "Tâche terminée", "Finished task");

            TaskStatesRecord finishedTaskState = _taskStatesSeedingOperations.GetOrCreateTaskState("Closed", "Task Closed", false, true);
            CreateTranslation(finishedTaskState, "Clôturée", "Closed", "Tâche clôturée", "Task Closed");

            TaskStatesRecord refusedTaskState = _taskStatesSeedingOperations.GetOrCreateTaskState("Refused", "Refused Task", false, false);
            CreateTranslation(refusedTaskState, "Refusée", "Refused", "Tâche refusée", "Refused task");
        }


        /// <summary>
        /// Wraps CreateTranslationForEntity, using the record's own InternalName as the translation
        /// key together with the French label, the English label and the two descriptions. The
        /// descriptions default to null, but every call here supplies them.
        /// </summary>
        private void CreateTranslation(TaskStatesRecord taskStateRecord, string french, string english, string frenchDescription = null, string englishDescription = null)
        {
            _translationSeedingOperations.CreateTranslationForEntity(taskStateRecord, taskStateRecord.InternalName, french, english, frenchDescription, englishDescription);
        }


        /// <summary>
        /// 70000 is higher than the schedule agent (40000), user (44000) and tag (-25000) values,
        /// and lower than the user group value (800000).
        /// </summary>
        public override int Priority
        {
            get { return 70000; }
        }

        public override SeedingClassCategories Category
        {
            get
            {
                return SeedingClassCategories.Entities;
            }
        }
    }
}
