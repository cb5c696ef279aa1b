/*
 * Maps translation label rows to the TranslationLabels table in the parameter schema. Each label
 * holds the text of one translation item in one language, with an optional description,
 * abbreviation and tooltip, and a link to the user who last updated it.
 */
using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TranslationLabelsRecordConfiguration : IEntityTypeConfiguration<TranslationLabelsRecord>
    {
        public void Configure(EntityTypeBuilder<TranslationLabelsRecord> builder)
        {
            builder.ToTable("TranslationLabels", "parameter");

            builder.HasKey(e => e.TranslationLabelId)
                .HasName("PK_TRANSLATIONS");

            // Allows at most one label per language and item pair. This index leads with
            // LanguageId, so the separate index below on TranslationItemId serves lookups by item
            // alone.
            builder.HasIndex(e => new { e.LanguageId, e.TranslationItemId }, "IX_TRANSLATIONLABELS_UNIQUE")
                .IsUnique();

            builder.HasIndex(e => e.TranslationItemId, "IX_TranslationLabels_TranslationItemId");

            builder.Property(e => e.MainLabel)
                .IsRequired();

            builder.Property(e => e.Description)
                .HasMaxLength(4000);

            builder.Property(e => e.Abbreviation)
                .HasMaxLength(5);

            builder.Property(e => e.Tooltip)
                .HasMaxLength(4000);

            // Keeps four fractional-second digits for the update time.
            builder.Property(e => e.UpdateTime)
                .HasPrecision(4);

            builder.HasOne(d => d.Languages)
                .WithMany(p => p.TranslationLabels)
                .HasForeignKey(d => d.LanguageId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TRANSLATIONLABELS_LANGUAGES");

            builder.HasOne(d => d.TranslationItems)
                .WithMany(p => p.TranslationLabels)
                .HasForeignKey(d => d.TranslationItemId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TRANSLATIONLABELS_TRANSLATIONITEMS");

            // No OnDelete is set here, so EF Core picks the default by whether UpdateUserId is
            // required: cascade if it is required, client set-null if it is optional.
            builder.HasOne(d => d.Users)
                .WithMany(p => p.TranslationLabels)
                .HasForeignKey(d => d.UpdateUserId)
                .HasConstraintName("FK_TRANSLATIONLABELS_USERSUPDATE");
        }
    }
}
