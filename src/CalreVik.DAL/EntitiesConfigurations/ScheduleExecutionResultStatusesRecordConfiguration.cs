using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ScheduleExecutionResultStatusesRecordConfiguration : IEntityTypeConfiguration<ScheduleExecutionResultStatusesRecord>
{
    public void Configure(EntityTypeBuilder<ScheduleExecutionResultStatusesRecord> builder)
    {
        builder.ToTable("ScheduleExecutionResultStatuses", "scheduler");

        builder.HasKey(e => e.ScheduleExecutionResultStatusId)
            .HasName("PK_SCHEDULEEXECUTIONRESULTSTATUSES");

        // InternalName is required and capped at 500 characters; the description allows up to 1000
        // and may be null.
        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
        

    }
}
