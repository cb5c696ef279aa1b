using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ScheduleExecutionHistoriesRecordConfiguration : IEntityTypeConfiguration<ScheduleExecutionHistoriesRecord>
{
    public void Configure(EntityTypeBuilder<ScheduleExecutionHistoriesRecord> builder)
    {
        builder.ToTable("ScheduleExecutionHistories", "scheduler");

        builder.HasKey(e => e.ScheduleExecutionHistoryId)
            .HasName("PK_SCHEDULEEXECUTIONHISTORIES");

        // Both times keep four fractional-second digits; EndTime has no length or required rule
        // here.
        builder.Property(e => e.EndTime).HasPrecision(4);
        builder.Property(e => e.StartTime).HasPrecision(4);

        // Status rows cannot be deleted while runs reference them; ClientSetNull only affects runs
        // loaded in the context.
        builder.HasOne(d => d.ScheduleExecutionStatuses).WithMany(p => p.ScheduleExecutionHistories)
            .HasForeignKey(d => d.ScheduleExecutionStatusId).OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_SCHEDULEEXECUTIONHISTORIES_SCHEDULEEXECUTIONSTATUSES");
        builder.HasOne(d => d.Schedules).WithMany(p => p.ScheduleExecutionHistories)
            .HasForeignKey(d => d.ScheduleId)
            .HasConstraintName("FK_SCHEDULEEXECUTIONHISTORIES_SCHEDULE");
        // This link uses the default delete behaviour for its key, unlike the status link above.
        builder.HasOne(d => d.Users).WithMany(p => p.ScheduleExecutionHistories)
            .HasForeignKey(d => d.UserId)
            .HasConstraintName("FK_SCHEDULEEXECUTIONHISTORIES_USERS");
        

    }
}
