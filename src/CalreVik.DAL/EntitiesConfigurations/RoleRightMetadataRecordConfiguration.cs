/*
 * Maps the "security" schema table that links a role, a field category and a metadata type, keyed
 * by RoleRightMetadataId. Unlike the other role-right mappings here, it declares no unique index.
 * The same role, category and type can therefore appear in several rows.
 */
namespace CalreVik.DAL.EntitiesConfigurations;

using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public partial class RoleRightMetadataRecordConfiguration : IEntityTypeConfiguration<RoleRightMetadataRecord>
{
    public void Configure(EntityTypeBuilder<RoleRightMetadataRecord> builder)
    {
        builder.ToTable("RoleRightMetadata", "security");

        builder.HasKey(e => e.RoleRightMetadataId).HasName("PK_ROLERIGHTMETADATA");

        // All three relationships use ClientSetNull. Deleting a category, type or role clears the
        // key only on the dependents EF has loaded, and the constraint is not set to cascade.
        builder.HasOne(d => d.FieldCategories).WithMany(p => p.RoleRightMetadata)
            .HasForeignKey(d => d.FieldCategoryId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ROLERIGHTMETADATA_FIELDCATEGORIES");

        builder.HasOne(d => d.MetadataTypes).WithMany(p => p.RoleRightMetadata)
            .HasForeignKey(d => d.MetadataTypeId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ROLERIGHTMETADATA_METADATATYPE");

        builder.HasOne(d => d.Roles).WithMany(p => p.RoleRightMetadata)
            .HasForeignKey(d => d.RoleId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ROLERIGHTMETADATA_ROLE");


        // The partial hook is called after all mappings, so it can extend or change them.
        OnConfigurePartial(builder);
    }

    partial void OnConfigurePartial(EntityTypeBuilder<RoleRightMetadataRecord> builder);
}
