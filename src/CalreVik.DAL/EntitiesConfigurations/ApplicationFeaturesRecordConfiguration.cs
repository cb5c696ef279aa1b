/*
 * Maps application features to parameter.ApplicationFeatures. Each feature has a unique required
 * internal name, an optional description and a non-Unicode picture key, the same column rules as
 * its category table. Each feature belongs to one category through ApplicationFeatureCategoryId.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ApplicationFeaturesRecordConfiguration : IEntityTypeConfiguration<ApplicationFeaturesRecord>
{
    public void Configure(EntityTypeBuilder<ApplicationFeaturesRecord> builder)
    {
        builder.ToTable("ApplicationFeatures", "parameter");

        builder.HasKey(e => e.ApplicationFeatureId).HasName("PK_APPLICATIONFEATURES");

        // InternalName must be unique across all features. Inserting a second feature with an
        // existing name fails at save time.
        builder.HasIndex(e => e.InternalName, "IX_APPLICATIONFEATURES_INTERNALNAME_UNIQUE").IsUnique();

        builder.Property(e => e.InternalDescription)
            .HasMaxLength(1000);
        builder.Property(e => e.InternalName)
            .IsRequired()
            .HasMaxLength(500);
        builder.Property(e => e.PictureKey)
            .HasMaxLength(200)
            .IsUnicode(false);

        // Deleting a category neither cascades to its features nor nulls their key in the
        // database. Only features EF tracks get ApplicationFeatureCategoryId set to null.
        builder.HasOne(d => d.ApplicationFeatureCategories).WithMany(p => p.ApplicationFeatures)
            .HasForeignKey(d => d.ApplicationFeatureCategoryId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_APPLICATIONFEATURES_CATEGORIES");
    }
}
