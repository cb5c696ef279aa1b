/*
 * Maps the task-state entity to the TaskStates table in the Task schema, names its primary key
 * constraint and caps three text columns, two of which must be non-null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TaskStatesRecordConfiguration : IEntityTypeConfiguration<TaskStatesRecord>
    {
        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<CalreVik.DAL.Model.TaskStatesRecord> builder)
        {
            builder.ToTable("TaskStates", "Task");

            builder.HasKey(e => e.TaskStateId).HasName("PK_TaskStates");

            // DisplayColor only gets a length cap and is not marked required, unlike the two name
            // columns below.
            builder.Property(e => e.DisplayColor).HasMaxLength(50);
            builder.Property(e => e.InternalDescription).IsRequired().HasMaxLength(1000);
            builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);

        }
    }
}
