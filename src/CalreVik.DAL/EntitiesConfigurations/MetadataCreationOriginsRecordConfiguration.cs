/*
 * Maps metadata creation origin records to the MetadataCreationOrigins table in the parameter
 * schema, with named primary key and unique index constraints.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class MetadataCreationOriginsRecordConfiguration : IEntityTypeConfiguration<MetadataCreationOriginsRecord>
    {
        public void Configure(EntityTypeBuilder<MetadataCreationOriginsRecord> entity)
        {
            entity.ToTable("MetadataCreationOrigins", "parameter");

            entity.HasKey(e => e.MetadataCreationOriginId)
                .HasName("PK_METADATACREATIONORIGINS");


            entity.HasIndex(e => e.InternalName, "IX_METADATACREATIONORIGINS_INTERNALNAME_UNIQUE")
                .IsUnique();

            entity.Property(e => e.InternalDescription).HasMaxLength(1000);

            // InternalName is required, capped at 500 characters and unique across the table, so
            // inserting a duplicate name is rejected by the database index.
            entity.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);
        }
    }
}
