using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ScheduleExecutionResultMessagesRecordConfiguration : IEntityTypeConfiguration<ScheduleExecutionResultMessagesRecord>
{
    public void Configure(EntityTypeBuilder<ScheduleExecutionResultMessagesRecord> builder)
    {
        builder.ToTable("ScheduleExecutionResultMessages", "scheduler");

        builder.HasKey(e => e.ScheduleExecutionResultMessageId)
            .HasName("PK_SCHEDULEEXECUTIONRESULTMESSAGES");

        // InternalName is required and capped at 500 characters; longer values fail on save.
        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
        

    }
}
