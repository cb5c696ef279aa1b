/*
 * Maps the user group entity to security.UserGroups for Entity Framework Core, naming its key and
 * unique index and setting string limits and database defaults for three flag columns.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;
public class UserGroupsRecordConfiguration : IEntityTypeConfiguration<UserGroupsRecord>
{
    public void Configure(EntityTypeBuilder<UserGroupsRecord> builder)
    {
        _ = builder.ToTable("UserGroups", "security");

        _ = builder.HasKey(e => e.UserGroupId)
            .HasName("PK_USERGROUPS");

        _ = builder.HasIndex(e => e.InternalName, "IX_USERGROUPS_INTERNALNAME_UNIQUE")
            .IsUnique();

        _ = builder.Property(e => e.InternalDescription)
            .HasMaxLength(1000);

        _ = builder.Property(e => e.InternalName)
            .IsRequired()
            .HasMaxLength(500);

        // ValueGeneratedNever makes EF send the entity's own value on insert, so the ((1)) default
        // only fills rows inserted without this column; the same holds for the two flags below.
        _ = builder.Property(e => e.IsVisible)
            .IsRequired()
            .ValueGeneratedNever()
            .HasDefaultValueSql("((1))");

        _ = builder.Property(e => e.LDAPId)
            .HasMaxLength(1000)
            .IsUnicode(false);

        _ = builder.Property(e => e.UserDeletable)
            .IsRequired()
            .ValueGeneratedNever()
            .HasDefaultValueSql("((1))");

        _ = builder.Property(e => e.VisibleForCustomer)
            .IsRequired()
            .ValueGeneratedNever()
            .HasDefaultValueSql("((1))");
    }
}
