/*
 * EF Core mapping of ValueListsRecord onto metadata.ValueLists. It sets the named key, a unique
 * name index, column limits and defaults, and the optional link to a value-list choice. It ends by
 * calling a partial hook that another part of the class may implement.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations;

public partial class ValueListsRecordConfiguration : IEntityTypeConfiguration<ValueListsRecord>
{
    public void Configure(EntityTypeBuilder<ValueListsRecord> builder)
    {
        builder.ToTable("ValueLists", "metadata");

        builder.HasKey(e => e.ValueListId).HasName("PK_VALUELISTS");

        // Names may repeat only with different DeleteTime values, and SQL Server's unique index
        // treats NULLs as equal, so at most one row per InternalName can have a null DeleteTime.
        builder.HasIndex(e => new { e.InternalName, e.DeleteTime }, "IX_VALUELISTS_INTERNALNAME_DELETETIME_UNIQUE").IsUnique();

        // ValueGeneratedNever makes EF always send the entity's value on insert, so the database
        // default of 1 applies only to inserts written outside EF.
        builder.Property(e => e.AlphabeticalSort).IsRequired().ValueGeneratedNever().HasDefaultValueSql("((1))");
        // Precision 4 keeps four fractional-second digits.
        builder.Property(e => e.CreationTime).HasDefaultValueSql("(getutcdate())").HasPrecision(4);
        builder.Property(e => e.DeleteTime).HasPrecision(4);
        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);

        builder.HasOne(d => d.ValueListChoices1).WithMany(p => p.ValueLists1)
            .HasForeignKey(d => d.ValueListChoiceParentId)
            .HasConstraintName("FK_VALUELISTS_VALUELISTCHOICES");

        OnConfigurationPartial(builder);
    }

    partial void OnConfigurationPartial(EntityTypeBuilder<ValueListsRecord> builder);
}
