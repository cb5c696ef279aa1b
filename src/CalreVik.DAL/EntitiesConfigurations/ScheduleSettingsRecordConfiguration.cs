/*
 * Maps the schedule setting entity onto the scheduler.ScheduleSettings table, and EF Core calls
 * Configure while building its model. Each row links one schedule, one connector and one setting
 * definition. The key and every foreign key get explicit constraint names, so the generated schema
 * uses these exact names.
 */
namespace CalreVik.DAL.EntitiesConfigurations
{
    #region Using Directives

    using CalreVik.DAL.Model;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    #endregion

    public class ScheduleSettingsRecordConfiguration : IEntityTypeConfiguration<ScheduleSettingsRecord>
    {
        public void Configure(EntityTypeBuilder<ScheduleSettingsRecord> builder)
        {
            builder.ToTable("ScheduleSettings","scheduler");

            builder.HasKey(e => e.ScheduleSettingId)
                .HasName("PK_SCHEDULESETTING");

            // When an insert leaves CreationTime unset, the database fills it with the current UTC
            // time. Precision 4 keeps four fractional-second digits.
            builder.Property(e => e.CreationTime)
                .HasPrecision(4)
                .HasDefaultValueSql("(getutcdate())");

            // ClientSetNull means EF nulls these keys only on tracked rows when their principal is
            // deleted. The database itself runs no cascade.
            builder.HasOne(d => d.Schedules)
                .WithMany(p => p.ScheduleSettings)
                .HasForeignKey(d => d.ScheduleId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_SCHEDULESETTINGS_SCHEDULE");

            builder.HasOne(d => d.Connector)
                .WithMany(p => p.ScheduleSettings)
                .HasForeignKey(d => d.ScheduleConnectorId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_SCHEDULESETTINGS_SCHEDULECONNECTORS");

            builder.HasOne(d => d.SettingDefinitions)
                .WithMany(p => p.ScheduleSettings)
                .HasForeignKey(d => d.SettingDefinitionId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_SCHEDULESETTINGS_APPLICATIONSETTINGDEFINITIONS");
        }
    }
}
