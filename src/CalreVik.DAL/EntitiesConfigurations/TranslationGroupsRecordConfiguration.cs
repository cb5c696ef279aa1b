/*
 * Maps translation groups to the TranslationGroups table in the parameter schema, with each group
 * identified by a unique key and tied to one translation type.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TranslationGroupsRecordConfiguration : IEntityTypeConfiguration<TranslationGroupsRecord>
    {
        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<CalreVik.DAL.Model.TranslationGroupsRecord> builder)
        {
            builder.ToTable("TranslationGroups", "parameter");

            builder.HasKey(e => e.TranslationGroupId).HasName("PK_TRANSLATIONGROUPS");
            builder.HasIndex(e => e.TranslationGroupKey, "IX_TRANSLATIONGROUPS_TRANSLATIONGROUPKEY_UNIQUE")
                        .IsUnique();

            builder.Property(e => e.InternalDescription).IsRequired().HasMaxLength(1000);
            // IsUnicode(false) stores the key as non-Unicode text of at most 500 characters, and
            // the unique index above lets each key appear only once.
            builder.Property(e => e.TranslationGroupKey).IsRequired().HasMaxLength(500).IsUnicode(false);

            // Deleting a translation type does not cascade in the database; EF only clears the key
            // on tracked groups.
            builder.HasOne(d => d.TranslationTypes).WithMany(p => p.TranslationGroups)
                .HasForeignKey(d => d.TranslationTypeId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TRANSLATIONGROUPS_TRANSLATIONTYPES");
        }
    }
}
