/*
 * Maps visibility-option records onto a table in the "workflow" schema. The table is keyed by
 * MetadataVisibilityOptionId, and InternalName is required, capped at 500 characters and unique.
 */
namespace CalreVik.DAL.EntitiesConfigurations;

using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public partial class MetadataVisibilityOptionsRecordConfiguration : IEntityTypeConfiguration<MetadataVisibilityOptionsRecord>
{
    public void Configure(EntityTypeBuilder<MetadataVisibilityOptionsRecord> builder)
    {
        builder.ToTable("MetadataVisibilityOptions", "workflow");

        builder.HasKey(e => e.MetadataVisibilityOptionId).HasName("PK_METADATAVISIBILITYOPTIONS");

        // Because this index is unique, the database rejects a second row that has an existing
        // InternalName.
        builder.HasIndex(e => e.InternalName, "IX_METADATAVISIBILITYOPTIONS_INTERNALNAME_UNIQUE").IsUnique();

        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);

        // Hook for settings from another part of this partial class, and it runs last.
        OnConfigurePartial(builder);
    }

    partial void OnConfigurePartial(EntityTypeBuilder<MetadataVisibilityOptionsRecord> builder);
}
