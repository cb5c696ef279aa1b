/*
 * Maps metadata types to the MetadataTypes table in the metadata schema. It sets column sizes and
 * encodings and a per-category unique name. It also links each type to a metadata category and,
 * through PortalMenuAssociationLinkTypeId, to an association link type.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class MetadataTypesRecordConfiguration : IEntityTypeConfiguration<MetadataTypesRecord>
{
    public void Configure(EntityTypeBuilder<MetadataTypesRecord> builder)
    {
        builder.ToTable("MetadataTypes", "metadata");

        builder.HasKey(e => e.MetadataTypeId).HasName("PK_METADATATYPES");

        // InternalName is unique within a category, not overall: the same name may exist once in
        // category 1 and once in category 2.
        builder.HasIndex(e => new { e.InternalName, e.MetadataCategoryId }, "IX_METADATA_TYPES_INTERNALNAME_UNIQUE").IsUnique();

        builder.Property(e => e.Color).HasMaxLength(50).IsUnicode(false);
        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
        // ValueGeneratedNever keeps EF sending the entity's own IsVisible value on insert, so the
        // column default of 1 applies only to rows inserted outside EF.
        builder.Property(e => e.IsVisible).ValueGeneratedNever().IsRequired().HasDefaultValueSql("((1))");
        builder.Property(e => e.PictureKey).HasMaxLength(200).IsUnicode(false);
        builder.Property(e => e.StyleKey).HasMaxLength(200).IsUnicode(false);

        builder.HasOne(d => d.MetadataCategories).WithMany(p => p.MetadataTypes)
            .HasForeignKey(d => d.MetadataCategoryId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_METADATATYPES_METADATACATEGORIES");

        builder.HasOne(d => d.AssociationLinkTypes).WithMany(p => p.MetadataTypes)
            .HasForeignKey(d => d.PortalMenuAssociationLinkTypeId)
            .HasConstraintName("FK_ASSOCIATIONLINKTYPES_METADATATYPES");
    }
}
