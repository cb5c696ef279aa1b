/*
 * Maps event trigger rows to the workflow.EventTriggers table for Entity Framework Core, fixing
 * key, index and constraint names. Each trigger ties one creation origin to one operation.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class EventTriggersRecordConfiguration : IEntityTypeConfiguration<EventTriggersRecord>
    {
        public void Configure(EntityTypeBuilder<EventTriggersRecord> builder)
        {
            builder.ToTable("EventTriggers", "workflow");

            builder.HasKey(e => e.EventTriggerId).HasName("PK_EVENTTRIGGERS");

            builder.HasIndex(e => e.InternalName, "IX_EVENTTRIGGERS_INTERNALNAME_UNIQUE")
                .IsUnique();

            // Two triggers may share an origin or an operation but not both, so inserting a second
            // row with the same pair is rejected by the database.
            builder.HasIndex(e => new { e.MetadataCreationOriginId, e.MetadataOperationId }, "IX_EVENTTRIGGERS_METADATACREATIONORIGIN_METADATAOPERATION_UNIQUE")
                .IsUnique();

            builder.Property(e => e.InternalDescription).HasMaxLength(1000);

            builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);

            // With ClientSetNull, deleting an origin makes EF null this foreign key only on
            // triggers it is tracking, and the database constraint does not cascade.
            builder.HasOne(d => d.MetadataCreationOrigins).WithMany(p => p.EventTriggers)
                .HasForeignKey(d => d.MetadataCreationOriginId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_EVENTTRIGGERS_METADATACREATIONORIGINS");

            builder.HasOne(d => d.MetadataOperations).WithMany(p => p.EventTriggers)
                .HasForeignKey(d => d.MetadataOperationId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_EVENTTRIGGERS_METADATAOPERATIONS");
        }

    }
}
