/*
 * Maps the membership rows linking users to user groups onto security.UserInUserGroups, keyed by
 * their own id and tied to both sides by named foreign keys.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;
public class UserInUserGroupsRecordConfiguration : IEntityTypeConfiguration<UserInUserGroupsRecord>
{
    public void Configure(EntityTypeBuilder<UserInUserGroupsRecord> builder)
    {
        _ = builder.ToTable("UserInUserGroups", "security");

        _ = builder.HasKey(e => e.UserInUserGroupId)
            .HasName("PK_USERINUSERGROUPS");

        // Uniqueness covers the UserId and UserGroupId pair, so a user can be in each group only
        // once; adding a duplicate fails at SaveChanges.
        _ = builder.HasIndex(e => new { e.UserId, e.UserGroupId }, "IX_USERINUSERGROUPS_USERIDUSERGROUPIDDOMAINID_UNIQUE")
            .IsUnique();

        _ = builder.HasOne(d => d.UserGroups).WithMany(p => p.UserInUserGroups)
            .HasForeignKey(d => d.UserGroupId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_USERINUSERGROUPS_USERGROUPS");

        _ = builder.HasOne(d => d.Users).WithMany(p => p.UserInUserGroups)
            .HasForeignKey(d => d.UserId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_USERINUSERGROUPS_USERS");
    }
}
