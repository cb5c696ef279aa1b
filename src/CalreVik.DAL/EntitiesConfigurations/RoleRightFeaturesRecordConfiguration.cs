/*
 * Maps the "security" schema table that links roles to application features, with at most one row
 * per role/feature pair. The two foreign keys, to features and to roles, both use ClientSetNull,
 * so deleting either principal is not cascaded by the constraint.
 */
namespace CalreVik.DAL.EntitiesConfigurations;

using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public partial class RoleRightFeaturesRecordConfiguration : IEntityTypeConfiguration<RoleRightFeaturesRecord>
{
    public void Configure(EntityTypeBuilder<RoleRightFeaturesRecord> builder)
    {
        builder.ToTable("RoleRightFeatures", "security");

        builder.HasKey(e => e.RoleRightFeatureId).HasName("PK_ROLERIGHTFEATURES");

        // The index is unique over (ApplicationFeatureId, RoleId), so linking the same feature to
        // the same role twice fails on save.
        builder.HasIndex(e => new { e.ApplicationFeatureId, e.RoleId }, "IX_ROLERIGHTFEATURES_APPLICATIONFEATUREID_ROLEID_UNIQUE").IsUnique();

        // ClientSetNull makes EF clear ApplicationFeatureId only on the tracked link rows when
        // their feature is deleted. Rows that are not loaded are left to the database constraint.
        builder.HasOne(d => d.ApplicationFeatures).WithMany(p => p.RoleRightFeatures)
            .HasForeignKey(d => d.ApplicationFeatureId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ROLERIGHTFEATURES_APPLICATIONFEATURES");

        builder.HasOne(d => d.Roles).WithMany(p => p.RoleRightFeatures)
            .HasForeignKey(d => d.RoleId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ROLERIGHTFEATURES_ROLES");


        OnConfigurePartial(builder);
    }

    partial void OnConfigurePartial(EntityTypeBuilder<RoleRightFeaturesRecord> builder);
}
