/*
 * Maps the schedule technology entity onto scheduler.ScheduleTechnologies. It sets length limits
 * on the name columns and links each technology to a default schedule agent.
 */
namespace CalreVik.DAL.EntitiesConfigurations
{
    #region Using Directives

    using CalreVik.DAL.Model;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    #endregion

    public class ScheduleTechnologiesRecordConfiguration : IEntityTypeConfiguration<ScheduleTechnologiesRecord>
    {
        public void Configure(EntityTypeBuilder<ScheduleTechnologiesRecord> builder)
        {
            builder.ToTable("ScheduleTechnologies","scheduler");

            builder.HasKey(e => e.ScheduleTechnologyId)
                .HasName("PK_SCHEDULETECHNOLOGIES");

            // The three internal name columns are required and capped at 500 characters.
            // InternalDescription may be null and holds up to 1000.
            builder.Property(e => e.CategoryInternalName)
                .HasMaxLength(500)
                .IsRequired();

            builder.Property(e => e.InternalDescription).HasMaxLength(1000);

            builder.Property(e => e.InternalName)
                .HasMaxLength(500)
                .IsRequired();
            builder.Property(e => e.JobInternalName)
                .HasMaxLength(500)
                .IsRequired();

            // No OnDelete is given, so the delete behaviour for this link follows EF Core's
            // convention for the nullability of DefaultScheduleAgentId.
            builder.HasOne(d => d.ScheduleAgents)
                .WithMany(p => p.ScheduleTechnologies)
                .HasForeignKey(d => d.DefaultScheduleAgentId)
                .HasConstraintName("FK_SCHEDULEAGENT_SCHEDULETECHNOLOGY");
        }
    }
}
