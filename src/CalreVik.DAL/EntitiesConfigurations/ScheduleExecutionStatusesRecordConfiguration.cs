using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ScheduleExecutionStatusesRecordConfiguration : IEntityTypeConfiguration<ScheduleExecutionStatusesRecord>
{
    public void Configure(EntityTypeBuilder<ScheduleExecutionStatusesRecord> builder)
    {
        builder.ToTable("ScheduleExecutionStatuses", "scheduler");

        builder.HasKey(e => e.ScheduleExecutionStatusId)
            .HasName("PK_SCHEDULEEXECUTIONSTATUSES");

        // Same limits as the other lookup tables: name required up to 500, description optional up
        // to 1000.
        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
        
    }
}
