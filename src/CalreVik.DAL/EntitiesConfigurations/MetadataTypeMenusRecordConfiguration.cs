/*
 * Maps the MetadataTypeMenus table in the parameter schema, a link row pairing a metadata type
 * with a menu. Both links use ClientSetNull, so the database does not cascade deletes from either
 * side.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class MetadataTypeMenusRecordConfiguration : IEntityTypeConfiguration<MetadataTypeMenusRecord>
{
    public void Configure(EntityTypeBuilder<MetadataTypeMenusRecord> builder)
    {
        builder.ToTable("MetadataTypeMenus", "parameter");

        builder.HasKey(e => e.MetadataTypeMenuId).HasName("PK_METADATATYPEMENUS");

        // Each menu may appear once per metadata type: type 2 with menu 5 can exist one time,
        // while type 2 with menu 6 is another row.
        builder.HasIndex(e => new { e.MetadataTypeId, e.MenuId }, "IX_METADATATYPEMENUS_ASSOCIATIONS_UNIQUE").IsUnique();

        builder.HasOne(d => d.Menus).WithMany(p => p.MetadataTypeMenus)
            .HasForeignKey(d => d.MenuId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_METADATATYPEMENUS_MENU");

        builder.HasOne(d => d.MetadataTypes).WithMany(p => p.MetadataTypeMenus)
            .HasForeignKey(d => d.MetadataTypeId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_METADATATYPEMENUS_METADATATYPE");
    }
}
