/*
 * Maps the deletion record to metadata.Deletions and links each row to a delete type and a
 * schedule execution, leaving both relationships on EF Core's default delete behavior.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class DeletionsRecordConfiguration : IEntityTypeConfiguration<DeletionsRecord>
{
    public void Configure(EntityTypeBuilder<DeletionsRecord> builder)
    {
        builder.ToTable("Deletions", "metadata");

        builder.HasKey(e => e.DeletionId).HasName("PK_DELETIONS");

        // Associations point here through DeletionId, so one deletion row can be shared by many
        // associations.
        builder.HasOne(d => d.ScheduleExecution).WithMany(p => p.Deletions)
            .HasForeignKey(d => d.ScheduleExecutionId)
            .HasConstraintName("FK_DELETION_SCHEDULEEXECUTIONHISTORIES");

        builder.HasOne(d => d.DeleteType).WithMany(p => p.Deletions)
            .HasForeignKey(d => d.DeleteTypeId)
            .HasConstraintName("FK_DELETETYPE_DELETION");
    }
}
