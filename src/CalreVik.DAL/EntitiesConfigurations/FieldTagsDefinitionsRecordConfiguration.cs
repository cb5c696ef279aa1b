/*
 * Maps field tag definitions to a table in the parameter schema with a named primary key, a
 * required name capped at 500 characters and a description capped at 1000.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class FieldTagsDefinitionsRecordConfiguration : IEntityTypeConfiguration<FieldTagsDefinitionsRecord>
    {
        public void Configure(EntityTypeBuilder<FieldTagsDefinitionsRecord> builder)
        {
            _ = builder.ToTable("FieldTagsDefinitions", "parameter");

            _ = builder.HasKey(e => e.FieldTagsDefinitionId)
            .HasName("PK_FIELDTAGSDEFINITION");

            _ = builder.Property(e => e.InternalDescription)
                .HasMaxLength(1000);

            _ = builder.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);
        }
    }
}
