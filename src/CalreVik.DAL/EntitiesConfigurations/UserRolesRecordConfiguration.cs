/*
 * Maps role assignments to security.UserRoles, where each row grants one role to one user within
 * one domain, with named foreign keys to all three.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;
public class UserRolesRecordConfiguration : IEntityTypeConfiguration<UserRolesRecord>
{
    public void Configure(EntityTypeBuilder<UserRolesRecord> builder)
    {
        _ = builder.ToTable("UserRoles", "security");

        _ = builder.HasKey(e => e.UserRoleId)
            .HasName("PK_USERROLES");

        // The three-column unique index lets a user hold the same role in several domains but only
        // once per domain: user 5 with role 2 may appear for domains 1 and 3, not twice for domain
        // 1.
        _ = builder.HasIndex(e => new { e.UserId, e.RoleId, e.DomainId }, "IX_USERROLES_USERID_ROLEID_DOMAINID_UNIQUE")
            .IsUnique();

        _ = builder.HasOne(d => d.Domains).WithMany(p => p.UserRoles)
            .HasForeignKey(d => d.DomainId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_USERROLES_DOMAIN");

        _ = builder.HasOne(d => d.Roles).WithMany(p => p.UserRoles)
            .HasForeignKey(d => d.RoleId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_USERROLES_ROLES");

        _ = builder.HasOne(d => d.Users).WithMany(p => p.UserRoles)
            .HasForeignKey(d => d.UserId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_USERROLES_USERS");
    }
}
