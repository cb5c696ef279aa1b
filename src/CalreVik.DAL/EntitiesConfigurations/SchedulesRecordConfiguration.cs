/*
 * Maps the schedule entity onto scheduler.Schedules and links it to its domain, agent, technology,
 * connector, trigger, owning user and deleting user. Two table check constraints decide which of
 * the agent, connector and technology keys may be set together. The second constraint stops
 * applying once DeleteTime is set.
 */
namespace CalreVik.DAL.EntitiesConfigurations
{
    #region Using Directives

    using CalreVik.DAL.Model;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    #endregion

    public class SchedulesRecordConfiguration : IEntityTypeConfiguration<SchedulesRecord>
    {
        public void Configure(EntityTypeBuilder<SchedulesRecord> builder)
        {
	        builder.ToTable("Schedules", "scheduler");

	        builder.HasKey(e => e.ScheduleId)
		        .HasName("PK_SCHEDULE");

            builder.Property(e => e.Alias).HasMaxLength(500);

	        builder.Property(e => e.Description).HasMaxLength(500);

            // EF leaves Priority out of an insert when the property holds its CLR default, so the
            // database stores 5.
            builder.Property(e => e.Priority).HasDefaultValueSql("((5))");

	        // The domain and agent links set no OnDelete, so their delete behaviour follows EF
	        // Core's convention for each key's nullability.
	        builder.HasOne(d => d.Domains)
		        .WithMany(p => p.Schedules)
		        .HasForeignKey(d => d.DomainId)
		        .HasConstraintName("FK_SCHEDULE_DOMAIN");

	        builder.HasOne(d => d.ScheduleAgents)
		        .WithMany(p => p.Schedules)
		        .HasForeignKey(d => d.ScheduleAgentId)
		        .HasConstraintName("FK_SCHEDULE_SCHEDULEAGENT");

	        builder.HasOne(d => d.ScheduleTechnologies)
		        .WithMany(p => p.Schedules)
		        .HasForeignKey(d => d.ScheduleTechnologyId)
		        .OnDelete(DeleteBehavior.ClientSetNull)
		        .HasConstraintName("FK_SCHEDULE_TECHNOLOGIES");
                       
            builder.HasOne(d => d.ScheduleConnector)
		        .WithMany(p => p.Schedules)
		        .HasForeignKey(d => d.ScheduleConnectorId)
		        .OnDelete(DeleteBehavior.ClientSetNull)
		        .HasConstraintName("FK_SCHEDULE_CONNECTOR");

	        builder.HasOne(d => d.ScheduleTriggers)
		        .WithMany(p => p.Schedules)
		        .HasForeignKey(d => d.ScheduleTriggerId)
		        .OnDelete(DeleteBehavior.ClientSetNull)
		        .HasConstraintName("FK_SCHEDULES_TRIGGERS");

	        builder.HasOne(d => d.Users)
		        .WithMany(p => p.Schedules)
		        .HasForeignKey(d => d.UserId)
		        .OnDelete(DeleteBehavior.ClientSetNull)
		        .HasConstraintName("FK_SCHEDULE_USERS");

	        builder.Property(e => e.DeleteTime).HasPrecision(4);

	        // Users relate to schedules twice, as owner and as deleter. Each relationship names
	        // its own collection, Schedules or DeletedSchedules, which keeps the two apart.
	        builder.HasOne(d => d.DeleteUser)
		        .WithMany(p => p.DeletedSchedules)
		        .HasForeignKey(d => d.DeleteUserId)
		        .OnDelete(DeleteBehavior.ClientSetNull)
		        .HasConstraintName("FK_SCHEDULE_USERS_DELETE");

	        // At most one of the agent and connector keys may be set. Rows where both are null
	        // pass, and rows where both are set fail.
	        builder.ToTable(b => b.HasCheckConstraint("CheckOnlyScheduleAgentIdOrScheduleConnectorId", "(ScheduleAgentId is not null and ScheduleConnectorId is null) or (ScheduleConnectorId is not null and ScheduleAgentId is null) or (ScheduleConnectorId is null and ScheduleAgentId is null)"));
	        // Unless DeleteTime is set, exactly one of the technology and connector keys must be
	        // set. A live schedule with both or with neither is rejected, while a row with
	        // DeleteTime set passes either way.
	        builder.ToTable(b => b.HasCheckConstraint("CheckOnlyScheduleTechnologyIdOrScheduleConnectorId", "(DeleteTime IS NOT NULL OR((ScheduleTechnologyId is not null and ScheduleConnectorId is null) or (ScheduleConnectorId is not null and ScheduleTechnologyId is null))"));
        }
    }
}
