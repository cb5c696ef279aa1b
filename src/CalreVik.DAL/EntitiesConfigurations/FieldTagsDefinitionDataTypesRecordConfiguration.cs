/*
 * Maps the link table between field tag definitions and data types in the parameter schema, with a
 * named surrogate key, a unique index on the pair of foreign keys and two relationships.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class FieldTagsDefinitionDataTypesRecordConfiguration : IEntityTypeConfiguration<FieldTagsDefinitionDataTypesRecord>
    {
        public void Configure(EntityTypeBuilder<FieldTagsDefinitionDataTypesRecord> builder)
        {
            _ = builder.ToTable("FieldTagsDefinitionDataTypes", "parameter");

            _ = builder.HasKey(e => e.FieldTagsDefinitionDataTypesId)
            .HasName("PK_FIELDTAGSDEFINITIONDATATYPES");

            // Each definition can be linked to a given data type only once, so inserting a second
            // row with the same two ids fails.
            _ = builder.HasIndex(e => new { e.FieldTagsDefinitionId, e.DataTypeId }, "IX_FIELDTAGSDEFINITIONDATATYPES_UNIQUE")
                .IsUnique();

            // With ClientSetNull the database gets no cascade, and EF only clears the key on
            // tracked link rows when a principal is deleted.
            _ = builder.HasOne(d => d.DataTypes)
                .WithMany(p => p.FieldTagsDefinitionDataTypes)
                .HasForeignKey(d => d.DataTypeId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FIELDTAGSDEFINITIONDATATYPES_DATATYPES");

            _ = builder.HasOne(d => d.FieldTagsDefinitions)
                .WithMany(p => p.FieldTagsDefinitionDataTypes)
                .HasForeignKey(d => d.FieldTagsDefinitionId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FIELDTAGSDEFINITIONDATATYPES_FIELDTAGSDEFINITIONS");
        }
    }
}
