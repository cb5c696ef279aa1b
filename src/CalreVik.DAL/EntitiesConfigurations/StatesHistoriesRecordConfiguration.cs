/*
 * Maps task state history entries to Task.StatesHistories and links each entry to a task, a task
 * state, and the users who created and last updated it. Creation time defaults to the database's
 * current UTC time. Both timestamps keep four fractional-second digits.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Z.EntityFramework.Plus;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class StatesHistoriesRecordConfiguration : IEntityTypeConfiguration<StatesHistoriesRecord>
    {
        public void Configure(EntityTypeBuilder<StatesHistoriesRecord> builder)
        {
            builder.ToTable("StatesHistories", "Task");

            builder.HasKey(e => e.StateHistoryId).HasName("PK_StatesHistories");

            // EF Core omits CreationTime from an insert while it holds its CLR default, so the
            // database stamps the UTC time instead.
            builder.Property(e => e.CreationTime).HasPrecision(4).HasDefaultValueSql("(getutcdate())");

            builder.Property(e => e.UpdateTime).HasPrecision(4);

            // Users and Users1 are two separate links to users, told apart by their foreign keys.
            // CreationUserId feeds the StatesHistories collection and UpdateUserId feeds
            // StatesHistories1. Neither sets OnDelete, so EF Core picks the delete behaviour from
            // whether the key is nullable.
            builder.HasOne(d => d.Users).WithMany(p => p.StatesHistories)
                .HasForeignKey(d => d.CreationUserId)
                .HasConstraintName("FK_STATEHISTORIES_USERSCREATION");

            builder.HasOne(d => d.Tasks).WithMany(p => p.StatesHistories)
                .HasForeignKey(d => d.TaskId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_STATEHISTORIES_TASK");

            builder.HasOne(d => d.TaskStates).WithMany(p => p.StatesHistories)
                .HasForeignKey(d => d.TaskStateId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_STATEHISTORIES_TASKSTATE");

            builder.HasOne(d => d.Users1).WithMany(p => p.StatesHistories1)
                .HasForeignKey(d => d.UpdateUserId)
                .HasConstraintName("FK_STATEHISTORIES_USERSUPDATE");
        }
    }
}
