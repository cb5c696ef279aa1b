/*
 * Maps translation types to the TranslationTypes table in the parameter schema, keyed by
 * TranslationTypeId.
 */
using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TranslationTypesRecordConfiguration : IEntityTypeConfiguration<TranslationTypesRecord>
    {
        public void Configure(EntityTypeBuilder<TranslationTypesRecord> builder)
        {
            builder.ToTable("TranslationTypes", "parameter");

            builder.HasKey(e => e.TranslationTypeId)
                .HasName("PK_TRANSLATIONTYPES");

            // InternalName must be unique across all types, so the database rejects an insert that
            // repeats an existing name.
            builder.HasIndex(e => e.InternalName, "IX_TRANSLATIONTYPES_NAME_UNIQUE")
                .IsUnique();

            builder.Property(e => e.InternalDescription)
                .IsRequired()
                .HasMaxLength(1000);

            builder.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);
        }
    }
}
