/*
 * Maps translation items to the TranslationItems table in the parameter schema, with each item
 * belonging to one translation group and unique within it by element id and string key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TranslationItemsRecordConfiguration : IEntityTypeConfiguration<TranslationItemsRecord>
    {
        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<CalreVik.DAL.Model.TranslationItemsRecord> builder)
        {
            builder.ToTable("TranslationItems", "parameter");

            builder.HasKey(e => e.TranslationItemId).HasName("PK_TRANSLATIONITEMS");
            // For example, two items with the same ElementStringKey and ElementId are allowed only
            // if their TranslationGroupId differs.
            builder.HasIndex(e => new { e.ElementStringKey, e.ElementId, e.TranslationGroupId }, "IX_TRANSLATIONITEMS_UNIQUE")
                        .IsUnique();

            // ElementStringKey is not marked required and is stored as non-Unicode text of up to
            // 500 characters.
            builder.Property(e => e.ElementStringKey).HasMaxLength(500).IsUnicode(false);
            builder.Property(e => e.InternalDescription).IsRequired().HasMaxLength(1000);

            builder.HasOne(d => d.TranslationGroups).WithMany(p => p.TranslationItems)
                .HasForeignKey(d => d.TranslationGroupId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TRANSLATIONITEMS_TRANSLATIONGROUPS");


        }
    }
}
