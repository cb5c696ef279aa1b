/*
 * Maps the data type record to parameter.DataTypes, keyed by DataTypeId, with a required
 * InternalName of up to 500 characters and an optional description of up to 1000.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class DataTypesRecordConfiguration : IEntityTypeConfiguration<DataTypesRecord>
{
    public void Configure(EntityTypeBuilder<DataTypesRecord> builder)
    {
        builder.ToTable("DataTypes", "parameter");

        builder.HasKey(e => e.DataTypeId).HasName("PK_DATATYPES");

        // The unique index rejects a second row with the same InternalName.
        builder.HasIndex(e => e.InternalName, "IX_DATATYPES_NAME_UNIQUE").IsUnique();

        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
    }
}
