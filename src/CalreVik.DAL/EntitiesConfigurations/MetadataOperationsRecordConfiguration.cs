/*
 * Maps metadata operation records to the MetadataOperations table in the parameter schema, using
 * the given names for the primary key and the unique index.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class MetadataOperationsRecordConfiguration : IEntityTypeConfiguration<MetadataOperationsRecord>
    {
        public void Configure(EntityTypeBuilder<MetadataOperationsRecord> entity)
        {
            entity.ToTable("MetadataOperations", "parameter");

            entity.HasKey(e => e.MetadataOperationId)
                .HasName("PK_METADATAOPERATIONS");


            entity.HasIndex(e => e.InternalName, "IX_METADATAOPERATIONS_INTERNALNAME_UNIQUE")
                .IsUnique();

            // EF does not check these lengths itself. The 1000-character and 500-character limits
            // only shape the column types in the database.
            entity.Property(e => e.InternalDescription).HasMaxLength(1000);

            entity.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);
        }
    }
}
