/*
 * Maps the link table parameter.ApplicationFeatureMenus, which pairs application features with
 * menus. Each row points to one feature and one menu. A composite unique index allows each
 * feature–menu pair only once.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ApplicationFeatureMenusRecordConfiguration : IEntityTypeConfiguration<ApplicationFeatureMenusRecord>
{
    public void Configure(EntityTypeBuilder<ApplicationFeatureMenusRecord> builder)
    {
        builder.ToTable("ApplicationFeatureMenus", "parameter");

        builder.HasKey(e => e.ApplicationFeatureMenuId).HasName("PK_APPLICATIONFEATUREMENUS");

        // Uniqueness covers the pair, not each column. Feature 3 may appear with menus 1 and 2,
        // but a second row for feature 3 with menu 1 is rejected.
        builder.HasIndex(e => new { e.ApplicationFeatureId, e.MenuId }, "IX_APPLICATIONFEATUREMENUS_ASSOCIATIONS_UNIQUE")
            .IsUnique();

        // Deleting a feature does not cascade to its menu links. EF nulls ApplicationFeatureId
        // only on tracked links, and untracked links block the delete.
        builder.HasOne(d => d.ApplicationFeatures).WithMany(p => p.ApplicationFeatureMenus)
            .HasForeignKey(d => d.ApplicationFeatureId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_APPLICATIONFEATURESMENU_APPLICATIONFEATURES");

        // The menu side behaves the same way: links to a deleted menu are not removed by the
        // database.
        builder.HasOne(d => d.Menus).WithMany(p => p.ApplicationFeatureMenus)
            .HasForeignKey(d => d.MenuId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ApplicationFeaturesMenu_MENUS");
    }
}
