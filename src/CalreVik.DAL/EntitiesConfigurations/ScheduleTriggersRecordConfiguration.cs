/*
 * Maps schedule triggers onto scheduler.ScheduleTriggers, where each trigger points to one
 * schedule frequency.
 */
namespace CalreVik.DAL.EntitiesConfigurations
{
    #region Using Directives

    using CalreVik.DAL.Model;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    #endregion

    public class ScheduleTriggersRecordConfiguration : IEntityTypeConfiguration<ScheduleTriggersRecord>
    {
        public void Configure(EntityTypeBuilder<ScheduleTriggersRecord> builder)
        {
            builder.ToTable("ScheduleTriggers","scheduler");

            builder.HasKey(e => e.ScheduleTriggerId)
                .HasName("PK_SCHEDULETRIGGERS");

            // With ClientSetNull, removing a frequency causes no cascade in the database. EF nulls
            // ScheduleFrequencyId only on triggers loaded into the same context.
            builder.HasOne(d => d.ScheduleFrequencies)
                .WithMany(p => p.ScheduleTriggers)
                .HasForeignKey(d => d.ScheduleFrequencyId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_SCHEDULETRIGGERS_SCHEDULEFREQUENCIES");
        }
    }
}
