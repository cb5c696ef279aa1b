using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ScheduleExecutionDetailHistoriesRecordConfiguration : IEntityTypeConfiguration<ScheduleExecutionDetailHistoriesRecord> {
	public void Configure (EntityTypeBuilder<ScheduleExecutionDetailHistoriesRecord> builder) {
		builder.ToTable("ScheduleExecutionDetailHistories", "scheduler");

        builder.HasKey(e => e.ScheduleExecutionDetailHistoryId)
			.HasName("PK_SCHEDULEEXECUTIONDETAILHISTORIES");

		builder.Property(e => e.Message).IsRequired();
		// When the insert omits EventTime, the server fills it with getutcdate(), so stored times
		// are UTC rather than local.
		builder.Property(e => e.EventTime).HasPrecision(4).HasDefaultValueSql("(getutcdate())");

        // Deleting a run does not cascade to its detail entries; only tracked entries get their
        // key nulled, so untracked ones make the delete fail on the constraint.
        builder.HasOne(d => d.ScheduleExecutionHistories).WithMany(p => p.ScheduleExecutionDetailHistories)
			.HasForeignKey(d => d.ScheduleExecutionHistoryId).OnDelete(DeleteBehavior.ClientSetNull)
			.HasConstraintName("FK_SCHEDULEEXECUTIONDETAILHISTORIES_SCHEDULEEXECUTIONHISTORIES");
	}
}
