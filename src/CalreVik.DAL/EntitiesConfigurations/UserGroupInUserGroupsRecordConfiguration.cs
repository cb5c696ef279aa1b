/*
 * Maps the UserGroupInUserGroups table in the security schema, which nests one user group inside
 * another through a parent foreign key and a child foreign key.
 */
using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace CalreVik.DAL.EntitiesConfigurations
{
    public class UserGroupInUserGroupsRecordConfiguration : IEntityTypeConfiguration<UserGroupInUserGroupsRecord>
    {
        public void Configure(EntityTypeBuilder<UserGroupInUserGroupsRecord> builder)
        {
            builder.ToTable("UserGroupInUserGroups", "security");

            builder.HasKey(e => e.UserGroupInUserGroupId)
                .HasName("PK_USERGROUPINUSERGROUPS");

            // Order matters here: the pair (parent 1, child 2) is unique, but (parent 2, child 1)
            // is a different key.
            builder.HasIndex(e => new { e.ParentUserGroupId, e.ChildUserGroupId }, "IX_USERGROUPINUSERGROUPS_PARENTCHILD_UNIQUE")
                .IsUnique();

            // UserGroups maps the child side and UserGroups1 maps the parent side, each with a
            // matching collection on the group.
            builder.HasOne(d => d.UserGroups)
                .WithMany(p => p.UserGroupInUserGroups)
                .HasForeignKey(d => d.ChildUserGroupId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_USERGROUPINUSERGROUPS_CHILD_USERGROUP");

            builder.HasOne(d => d.UserGroups1)
                .WithMany(p => p.UserGroupInUserGroups1)
                .HasForeignKey(d => d.ParentUserGroupId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_USERGROUPINUSERGROUPS_PARENT_USERGROUP");
        }
    }
}
