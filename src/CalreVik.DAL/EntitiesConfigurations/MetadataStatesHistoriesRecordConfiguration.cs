/*
 * Maps state history entries, which tie a state to an association or a metadata record, to the
 * MetadataStatesHistories table in the workflow schema, with uniqueness rules and links to users,
 * event triggers and states.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class MetadataStatesHistoriesRecordConfiguration : IEntityTypeConfiguration<MetadataStatesHistoriesRecord>
{
    public void Configure(EntityTypeBuilder<MetadataStatesHistoriesRecord> builder)
    {
        builder.ToTable("MetadataStatesHistories", "workflow");

        builder.HasKey(e => e.MetadataStatesHistoryId).HasName("PK_METADATASTATESHISTORIES");

        // Uniqueness is checked only on rows with an AssociationId, so rows without one never
        // clash here; two rows with state 3, association 8 and the same CreationTime would be
        // rejected.
        builder.HasIndex(e => new { e.StateId, e.AssociationId, e.CreationTime }, "IX_METADATASTATESHISTORIES_STATE_ASSOCIATION_CREATIONTIME_UNIQUE")
            .IsUnique().HasFilter("([AssociationId] IS NOT NULL)");

        builder.HasIndex(e => new { e.StateId, e.MetadataId, e.CreationTime }, "IX_METADATASTATESHISTORIES_STATE_METADATA_CREATIONTIME_UNIQUE")
            .IsUnique().HasFilter("([MetadataId] IS NOT NULL)");

        // Four fractional second digits are kept, and the database fills CreationTime with the
        // current UTC time when an insert leaves the column out.
        builder.Property(e => e.CreationTime).HasPrecision(4).HasDefaultValueSql("(getutcdate())");

        builder.HasOne(d => d.Associations).WithMany(p => p.MetadataStatesHistories)
            .HasForeignKey(d => d.AssociationId)
            .HasConstraintName("FK_METADATASTATESHISTORIES_ASSOCIATIONS");

        builder.HasOne(d => d.Users).WithMany(p => p.MetadataStatesHistories)
            .HasForeignKey(d => d.CreationUserId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_METADATASTATESHISTORIES_USERS");

        builder.HasOne(d => d.EventTriggers).WithMany(p => p.MetadataStatesHistories)
            .HasForeignKey(d => d.EventTriggerId)
            .HasConstraintName("FK_METADATASTATESHISTORIES_EVENTTRIGGERS");

        builder.HasOne(d => d.Metadata).WithMany(p => p.MetadataStatesHistories)
            .HasForeignKey(d => d.MetadataId)
            .HasConstraintName("FK_METADATASTATESHISTORIES_METADATA");

        builder.HasOne(d => d.States).WithMany(p => p.MetadataStatesHistories)
            .HasForeignKey(d => d.StateId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_METADATASTATESHISTORIES_STATES");
    }
}
