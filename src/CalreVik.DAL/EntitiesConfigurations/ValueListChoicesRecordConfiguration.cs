/*
 * Maps the entries of a value list to metadata.ValueListChoices, each belonging to one list, with
 * a required internal name, a creation time set by the database and a DeleteTime column.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;
public class ValueListChoicesRecordConfiguration : IEntityTypeConfiguration<ValueListChoicesRecord>
{
    public void Configure(EntityTypeBuilder<ValueListChoicesRecord> builder)
    {
        _ = builder.ToTable("ValueListChoices", "metadata");

        _ = builder.HasKey(e => e.ValueListChoiceId)
            .HasName("PK_VALUELISTCHOICES");

        // DeleteTime is part of the unique key, so a list may hold the same InternalName more than
        // once if the rows differ in DeleteTime, such as an entry deleted earlier and a new one
        // with that name.
        _ = builder.HasIndex(e => new { e.ValueListId, e.InternalName, e.DeleteTime }, "IX_VALUELISTCHOICES_VALUELIST_INTERNALNAME_DELETETIME_UNIQUE")
            .IsUnique();

        _ = builder.Property(e => e.CreationTime)
            .HasPrecision(4)
            .HasDefaultValueSql("(getutcdate())");

        _ = builder.Property(e => e.DeleteTime)
            .HasPrecision(4);

        _ = builder.Property(e => e.InternalDescription)
            .HasMaxLength(1000);

        _ = builder.Property(e => e.InternalName)
            .IsRequired()
            .HasMaxLength(500);

        _ = builder.Property(e => e.PictureKey)
            .HasMaxLength(200);

        _ = builder.HasOne(d => d.ValueLists).WithMany(p => p.ValueListChoices)
            .HasForeignKey(d => d.ValueListId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_VALUELISTCHOICES_VALUELISTS");
    }
}
