using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ScheduleConnectorRecordConfiguration : IEntityTypeConfiguration<ScheduleConnectorRecord> {
	public void Configure (EntityTypeBuilder<ScheduleConnectorRecord> builder)
	{
		builder.ToTable("ScheduleConnectors", "scheduler");

		builder.HasKey(e => e.ScheduleConnectorId)
			.HasName("PK_SCHEDULECONNECTOR");

		builder.Property(e => e.DomainIds).HasMaxLength(1000).IsRequired();
		builder.Property(e => e.ScheduleTechnologyId).IsRequired();
		builder.Property(e => e.ScheduleAgentId).IsRequired();
		builder.Property(e => e.Name).HasMaxLength(500).IsRequired();

        // The unique index on Name makes SQL Server reject a second connector with the same name
        // on insert or update, so callers must handle the duplicate-key failure.
        builder.HasIndex(e => new { e.Name }, "IX_SCHEDULECONNECTOR_NAME_UNIQUE").IsUnique();

        builder.Property(e => e.Description).HasMaxLength(1000);
		builder.Property(e => e.IsShared);
		// Precision 4 keeps four fractional-second digits, so values round-tripped through the
		// database may differ from in-memory times beyond that.
		builder.Property(e => e.CreationTime).HasPrecision(4);
		builder.Property(e => e.UpdateTime).HasPrecision(4);

        // ClientSetNull only clears the foreign key on tracked connectors when a user is deleted
        // in the context; the database itself applies no cascade.
        builder.HasOne(d => d.CreationUser).WithMany(p => p.CreatedScheduleConnectorRecords).HasForeignKey(d => d.CreationUserId).OnDelete(DeleteBehavior.ClientSetNull).HasConstraintName("FK_SCHEDULECONNECTOR_USERSCREATION");
		builder.HasOne(d => d.UpdateUser).WithMany(p => p.UpdatedScheduleConnectorRecords).HasForeignKey(d => d.UpdateUserId).HasConstraintName("FK_SCHEDULECONNECTOR_USERSUPDATE");
		builder.HasOne(d => d.ScheduleTechnology).WithMany(p => p.ScheduleConnectors)
			.HasForeignKey(d => d.ScheduleTechnologyId).HasConstraintName("FK_SCHEDULECONNECTOR_SCHEDULETECHNOLOGY");
		builder.HasOne(d => d.Agent).WithMany(p => p.SchedulesConnector).HasForeignKey(d => d.ScheduleAgentId).HasConstraintName("FK_SCHEDULECONNECTOR_SCHEDULEAGENT");

    }
}
