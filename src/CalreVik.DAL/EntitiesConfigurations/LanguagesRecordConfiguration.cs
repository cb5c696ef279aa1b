/*
 * Maps languages to the Languages table in the parameter schema, with no relationships.
 * EnglishName and ISOName each carry a unique index, so neither value may repeat across rows.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class LanguagesRecordConfiguration : IEntityTypeConfiguration<LanguagesRecord>
    {
        public void Configure(EntityTypeBuilder<LanguagesRecord> builder)
        {
            builder.ToTable("Languages", "parameter");

            builder.HasKey(e => e.LanguageId)
                .HasName("PK_LANGUAGES");

            builder.HasIndex(e => e.EnglishName, "IX_LANGUAGES_ENGLISHNAME_UNIQUE")
                .IsUnique();

            builder.HasIndex(e => e.ISOName, "IX_LANGUAGES_ISO_UNIQUE")
                .IsUnique();

            builder.Property(e => e.EnglishName)
                .IsRequired()
                .HasMaxLength(200);

            // ValueGeneratedNever makes EF always send IsVisible on insert. The database default
            // of 1 therefore applies only to rows inserted outside EF; a record created in code is
            // stored with its own value.
            builder.Property(e => e.IsVisible)
                .IsRequired()
                .ValueGeneratedNever()
                .HasDefaultValueSql("((1))");

            builder.Property(e => e.ISOName)
                .IsRequired()
                .HasMaxLength(50)
                .IsUnicode(false);

            builder.Property(e => e.NativeName)
                .IsRequired()
                .HasMaxLength(200);

            builder.Property(e => e.PictureKey)
                .HasMaxLength(200)
                .IsUnicode(false);

            builder.Property(e => e.StyleKey)
                .HasMaxLength(200)
                .IsUnicode(false);
        }
    }
}
