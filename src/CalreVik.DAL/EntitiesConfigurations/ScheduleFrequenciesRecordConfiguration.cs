using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ScheduleFrequenciesRecordConfiguration : IEntityTypeConfiguration<ScheduleFrequenciesRecord>
{
    public void Configure(EntityTypeBuilder<ScheduleFrequenciesRecord> builder)
    {
        builder.ToTable("ScheduleFrequencies", "scheduler");

        builder.HasKey(e => e.ScheduleFrequencyId)
            .HasName("PK_SCHEDULEFREQUENCIES");

        // Unlike the other lookup tables, both name and description are required here and have no
        // length cap set.
        builder.Property(e => e.InternalName).IsRequired();
        builder.Property(e => e.InternalDescription).IsRequired();
        

    }
}
