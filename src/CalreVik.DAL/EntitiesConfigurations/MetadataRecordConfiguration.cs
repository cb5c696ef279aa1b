/*
 * Maps the metadata record to the Metadata table in the metadata schema and sets a filtered index,
 * column widths and precisions, and links to users, event triggers, types, states and a deletion
 * record. EF Core runs Configure while it builds the model.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class MetadataRecordConfiguration : IEntityTypeConfiguration<MetadataRecord>
{
    public void Configure(EntityTypeBuilder<MetadataRecord> builder)
    {
        builder.ToTable("Metadata", "metadata");

        builder.HasKey(e => e.MetadataId).HasName("PK_METADATA");

        // The filter keeps only rows where both DeleteTime and DeleteUserId are null, so a row
        // with either one set drops out of this index.
        builder.HasIndex(e => new { e.MetadataId, e.CompositeKey, e.DeleteTime }, "IX_Metadata_Performances")
            .HasFilter("([DeleteTime] IS NULL AND [DeleteUserId] IS NULL)");

        // Fixed length, max length 64 and no Unicode give char(64) on SQL Server, so a
        // 10-character key is stored padded to 64.
        builder.Property(e => e.CompositeKey).HasMaxLength(64).IsUnicode(false).IsFixedLength();
        builder.Property(e => e.Uid).IsUnicode(true);
        builder.Property(e => e.CreationTime).HasPrecision(4);
        builder.Property(e => e.DeleteTime).HasPrecision(4);
        builder.Property(e => e.UpdateTime).HasPrecision(4);

        // Three relationships point at the user entity, told apart only by CreationUserId,
        // DeleteUserId and UpdateUserId, each with its own collection on the user side.
        builder.HasOne(d => d.Users).WithMany(p => p.Metadata)
            .HasForeignKey(d => d.CreationUserId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_METADATA_USERSCREATION");

        builder.HasOne(d => d.Users1).WithMany(p => p.Metadata1)
            .HasForeignKey(d => d.DeleteUserId)
            .HasConstraintName("FK_METADATA_USERSDELETE");

        builder.HasOne(d => d.EventTriggers).WithMany(p => p.Metadata)
            .HasForeignKey(d => d.EventTriggerId)
            .HasConstraintName("FK_METADATA_EVENTTRIGGERS");

        builder.HasOne(d => d.MetadataTypes).WithMany(p => p.Metadata)
            .HasForeignKey(d => d.MetadataTypeId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_METADATA_METADATATYPE");

        builder.HasOne(d => d.States).WithMany(p => p.Metadata)
            .HasForeignKey(d => d.StateId)
            .HasConstraintName("FK_METADATA_STATES");

        builder.HasOne(d => d.Users2).WithMany(p => p.Metadata2)
            .HasForeignKey(d => d.UpdateUserId)
            .HasConstraintName("FK_METADATA_USERSUPDATE");

        builder.HasOne(d => d.Deletion).WithMany(p => p.Metadata)
            .HasForeignKey(d => d.DeletionId)
            .HasConstraintName("FK_METADATA_DELETION");
    }
}
