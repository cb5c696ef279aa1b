/*
 * Maps the delete type record to metadata.DeleteTypes, keyed by DeleteTypeId, with a required
 * InternalName of up to 500 characters.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class DeleteTypesRecordConfiguration : IEntityTypeConfiguration<DeleteTypesRecord>
{
    public void Configure(EntityTypeBuilder<DeleteTypesRecord> builder)
    {
        builder.ToTable("DeleteTypes", "metadata");

        builder.HasKey(e => e.DeleteTypeId).HasName("PK_DELETETYPES");

        // Unique, so each InternalName names one delete type; deletion rows point at these through
        // DeleteTypeId.
        builder.HasIndex(e => new { e.InternalName }, "IX_DELETE_TYPES_INTERNALNAME_UNIQUE").IsUnique();

        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
    }
}
