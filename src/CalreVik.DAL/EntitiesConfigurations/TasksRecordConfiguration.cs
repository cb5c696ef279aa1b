/*
 * Maps the task entity to the Tasks table in the Task schema, sets timestamp precision and text
 * limits, and links each task to users through three separate foreign keys: one for the creator,
 * one for the deleter and one for the updater.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TasksRecordConfiguration : IEntityTypeConfiguration<TasksRecord>
    {
        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<CalreVik.DAL.Model.TasksRecord> builder)
        {
            builder.ToTable("Tasks", "Task");

            builder.HasKey(e => e.TaskId).HasName("PK_Tasks");

            // The database fills CreationTime with the current UTC time when an insert leaves it
            // to the default, and precision 4 keeps four fractional-second digits.
            builder.Property(e => e.CreationTime).HasPrecision(4).HasDefaultValueSql("(getutcdate())");
            builder.Property(e => e.DeadLine).HasPrecision(4);
            builder.Property(e => e.DeleteTime).HasPrecision(4);
            builder.Property(e => e.InternalDescription).HasMaxLength(1000);
            builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
            builder.Property(e => e.UpdateTime).HasPrecision(4);

            // None of these three relationships sets OnDelete, so EF's default delete behaviour
            // applies, chosen by whether each foreign key property is nullable.
            builder.HasOne(d => d.Users).WithMany(p => p.Tasks)
                .HasForeignKey(d => d.CreationUserId)
                .HasConstraintName("FK_TASKS_USERSCREATION");

            builder.HasOne(d => d.Users1).WithMany(p => p.Tasks1)
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_TASKS_USERSDELETE");

            builder.HasOne(d => d.Users2).WithMany(p => p.Tasks2)
                .HasForeignKey(d => d.UpdateUserId)
                .HasConstraintName("FK_TASKS_USERSUPDATE");

        }
    }
}
