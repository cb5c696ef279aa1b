/*
 * Maps feature categories to parameter.ApplicationFeatureCategories. Each category is identified
 * by a required, unique internal name, with an optional description and picture key.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ApplicationFeatureCategoriesRecordConfiguration : IEntityTypeConfiguration<ApplicationFeatureCategoriesRecord>
{
    public void Configure(EntityTypeBuilder<ApplicationFeatureCategoriesRecord> builder)
    {
        builder.ToTable("ApplicationFeatureCategories", "parameter");

        builder.HasKey(e => e.ApplicationFeatureCategoryId).HasName("PK_APPLICATIONFEATURECATEGORIES");

        // The database rejects two categories with the same InternalName. Saving a duplicate fails
        // with an update exception.
        builder.HasIndex(e => e.InternalName, "IX_APPLICATIONFEATURESCATEGORY_INTERNALNAME_UNIQUE").IsUnique();

        builder.Property(e => e.InternalDescription)
            .HasMaxLength(1000);

        builder.Property(e => e.InternalName)
            .IsRequired()
            .HasMaxLength(500);
        // IsUnicode(false) stores the picture key as non-Unicode varchar(200), so characters
        // outside the column's code page are not kept.
        builder.Property(e => e.PictureKey)
            .HasMaxLength(200)
            .IsUnicode(false);
    }
}
