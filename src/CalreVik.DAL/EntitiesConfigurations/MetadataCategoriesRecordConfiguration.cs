/*
 * Maps metadata category records to the MetadataCategories table in the metadata schema. Each
 * category is tied to a metadata family, and its internal name only has to be unique within that
 * family.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class MetadataCategoriesRecordConfiguration : IEntityTypeConfiguration<MetadataCategoriesRecord>
    {
        public void Configure(EntityTypeBuilder<MetadataCategoriesRecord> entity)
        {
            entity.ToTable("MetadataCategories", "metadata");

            entity.HasKey(e => e.MetadataCategoryId)
                .HasName("PK_METADATACATEGORIES");


            // For example, two families may each hold a category named "Draft", but one family
            // cannot hold it twice.
            entity.HasIndex(e => new { e.InternalName, e.MetadataFamilyId }, "IX_METADATA_CATEGORIES_INTERNALNAME_UNIQUE")
                .IsUnique();

            entity.Property(e => e.Color)
                .HasMaxLength(50)
                .IsUnicode(false);

            entity.Property(e => e.InternalDescription).HasMaxLength(1000);

            entity.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);

            // With ClientSetNull, deleting a family does not cascade in the database. EF only
            // clears the foreign key on categories it is tracking.
            entity.HasOne(d => d.MetadataFamilies)
                .WithMany(p => p.MetadataCategories)
                .HasForeignKey(d => d.MetadataFamilyId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_METADATACATEGORIES_METADATAFAMILIES");
        }
    }
}
