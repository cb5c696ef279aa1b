/*
 * Maps metadata family records to the MetadataFamilies table in the metadata schema. Families are
 * the rows that categories reference through MetadataFamilyId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class MetadataFamiliesRecordConfiguration : IEntityTypeConfiguration<MetadataFamiliesRecord>
    {
        public void Configure(EntityTypeBuilder<MetadataFamiliesRecord> entity)
        {
            entity.ToTable("MetadataFamilies", "metadata");

            entity.HasKey(e => e.MetadataFamilyId)
                .HasName("PK_METADATAFAMILIES");


            // Unlike category names, family names are unique across the whole table rather than
            // within a parent.
            entity.HasIndex(e => e.InternalName, "IX_METADATA_FAMILIES_INTERNALNAME_UNIQUE")
                .IsUnique();

            entity.Property(e => e.InternalDescription).HasMaxLength(1000);

            entity.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);
        }
    }
}
