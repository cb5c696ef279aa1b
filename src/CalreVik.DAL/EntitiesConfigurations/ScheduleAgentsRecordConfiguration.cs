/*
 * Maps schedule agents to the "scheduler" schema, with a unique InternalName, login credentials, a
 * port and a URL.
 */
namespace CalreVik.DAL.EntitiesConfigurations;

using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public partial class ScheduleAgentsRecordConfiguration : IEntityTypeConfiguration<ScheduleAgentsRecord>
{
    public void Configure(EntityTypeBuilder<ScheduleAgentsRecord> builder)
    {
        builder.ToTable("ScheduleAgents", "scheduler");

        builder.HasKey(e => e.ScheduleAgentId).HasName("PK_SCHEDULEAGENT");

        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
        // Because this index is unique, saving a second agent with the same InternalName fails.
        builder.HasIndex(e => new { e.InternalName }, "IX_SCHEDULEAGENTS_INTERNALNAME_UNIQUE").IsUnique();
        builder.Property(e => e.Login).IsRequired().HasMaxLength(500);
        builder.Property(e => e.Password).IsRequired().HasMaxLength(500);
        // Port has a database default but is not marked ValueGeneratedNever. When Port holds its
        // CLR default on insert, EF leaves it out and the database stores 80.
        builder.Property(e => e.Port).HasDefaultValueSql("((80))");
        builder.Property(e => e.Url).IsRequired().HasMaxLength(1000);

    }
}
