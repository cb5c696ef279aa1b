/*
 * Maps the UserGroupRoles table in the security schema, which grants a role to a user group within
 * a domain.
 */
using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace CalreVik.DAL.EntitiesConfigurations
{
    public class UserGroupRolesRecordConfiguration : IEntityTypeConfiguration<UserGroupRolesRecord>
    {
        public void Configure(EntityTypeBuilder<UserGroupRolesRecord> builder)
        {
            builder.ToTable("UserGroupRoles", "security");

            builder.HasKey(e => e.UserGroupRoleId)
                .HasName("PK_USERGROUPROLES");

            // Uniqueness spans all three columns. Group 3 may hold role 5 in domain 1 and again in
            // domain 2, but a second row for group 3, role 5 and domain 1 is rejected.
            builder.HasIndex(e => new { e.UserGroupId, e.RoleId, e.DomainId }, "IX_USERGROUPROLES_USERGROUPID_ROLEID_DOMAINID_UNIQUE")
                .IsUnique();

            // None of the three relationships cascades deletes in the database. EF Core only
            // clears the foreign keys of grants it is tracking.
            builder.HasOne(d => d.Domains)
                .WithMany(p => p.UserGroupRoles)
                .HasForeignKey(d => d.DomainId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_USERGROUPROLES_DOMAIN");

            builder.HasOne(d => d.Roles)
                .WithMany(p => p.UserGroupRoles)
                .HasForeignKey(d => d.RoleId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_USERGROUPROLES_ROLES");

            builder.HasOne(d => d.UserGroups)
                .WithMany(p => p.UserGroupRoles)
                .HasForeignKey(d => d.UserGroupId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_USERGROUPROLES_USERGROUPS");
        }
    }
}
