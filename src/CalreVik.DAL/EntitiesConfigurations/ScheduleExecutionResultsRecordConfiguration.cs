using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ScheduleExecutionResultsRecordConfiguration : IEntityTypeConfiguration<ScheduleExecutionResultsRecord>
{
    public void Configure(EntityTypeBuilder<ScheduleExecutionResultsRecord> builder)
    {
        builder.ToTable("ScheduleExecutionResults", "scheduler");

        builder.HasKey(e => e.ScheduleExecutionResultId)
            .HasName("PK_SCHEDULEEXECUTIONRESULTS");

        // This non-unique index speeds lookups of results by run; one run may have many results.
        builder.HasIndex(e => new { e.ScheduleExecutionId }, "IX_ScheduleExecutionResults_ScheduleExecutionId");

        builder.Property(e => e.ApproveTime).HasPrecision(4);

        // ApproveUserId links the approving user; ApproveTime above keeps four fractional-second
        // digits.
        builder.HasOne(d => d.Users).WithMany(p => p.ScheduleExecutionResults)
            .HasForeignKey(d => d.ApproveUserId)
            .HasConstraintName("FK_SCHEDULEEXECUTIONRESULTS_USERS");
        builder.HasOne(d => d.Associations).WithMany(p => p.ScheduleExecutionResults)
            .HasForeignKey(d => d.AssociationId)
            .HasConstraintName("FK_SCHEDULEEXECUTIONRESULTS_ASSOCIATIONS");
        builder.HasOne(d => d.Metadata).WithMany(p => p.ScheduleExecutionResults)
            .HasForeignKey(d => d.MetadataId)
            .HasConstraintName("FK_SCHEDULEEXECUTIONRESULTS_METADATA");
        // ScheduleExecutionId points at the run history table despite its name; deleting a run
        // nulls only tracked results and leaves the database constraint to block the rest.
        builder.HasOne(d => d.ScheduleExecutionHistories).WithMany(p => p.ScheduleExecutionResults).HasForeignKey(d => d.ScheduleExecutionId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_SCHEDULEEXECUTIONRESULTS_SCHEDULEEXECUTIONHISTORIES");
        builder.HasOne(d => d.ScheduleExecutionResultMessages).WithMany(p => p.ScheduleExecutionResults)
            .HasForeignKey(d => d.ScheduleExecutionResultMessageId)
            .HasConstraintName("FK_SCHEDULEEXECUTIONRESULTS_SCHEDULEEXECUTIONRESULTMESSAGES");
        // Result statuses referenced by results cannot be removed in the database; tracked results
        // get their key nulled instead.
        builder.HasOne(d => d.ScheduleExecutionResultStatuses).WithMany(p => p.ScheduleExecutionResults)
            .HasForeignKey(d => d.ScheduleExecutionResultStatusId).OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_SCHEDULEEXECUTIONRESULTS_SCHEDULEEXECUTIONRESULTSTATUSES");
    }
}
