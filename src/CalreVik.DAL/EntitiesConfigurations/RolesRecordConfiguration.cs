/*
 * Maps roles to the "security" schema. Each role has a DeleteTime and an optional link to the user
 * who deleted it.
 */
namespace CalreVik.DAL.EntitiesConfigurations;

using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public partial class RolesRecordConfiguration : IEntityTypeConfiguration<RolesRecord>
{
    public void Configure(EntityTypeBuilder<RolesRecord> builder)
    {
        builder.ToTable("Roles", "security");

        builder.HasKey(e => e.RoleId).HasName("PK_ROLES");

        // Adding DeleteTime to the unique index lets the same InternalName repeat in rows whose
        // DeleteTime differs. SQL Server treats nulls as equal in this index, so two rows with the
        // same name and a null DeleteTime collide.
        builder.HasIndex(e => new { e.InternalName, e.DeleteTime }, "IX_ROLES_INTERNALNAME_UNIQUE").IsUnique();

        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
        // ValueGeneratedNever makes EF always send IsVisible on insert, so the database default of
        // 1 applies only to inserts made outside EF. UserDeletable works the same way.
        builder.Property(e => e.IsVisible).IsRequired().ValueGeneratedNever().HasDefaultValueSql("((1))");
        builder.Property(e => e.UserDeletable).IsRequired().ValueGeneratedNever().HasDefaultValueSql("((1))");
        // Precision 4 stores four fractional-second digits, which also limits what the unique
        // index compares.
        builder.Property(e => e.DeleteTime).HasPrecision(4);

        // No delete behavior is set here, so EF's default for this relationship applies.
        builder.HasOne(d => d.DeleteUser).WithMany(p => p.DeletedRoles).HasForeignKey(d => d.DeleteUserId).HasConstraintName("FK_ROLES_USERDELETE");


        OnConfigurePartial(builder);
    }

    partial void OnConfigurePartial(EntityTypeBuilder<RolesRecord> builder);
}
