/*
 * Maps menu type records to the MenuTypes table in the parameter schema. It uses fixed key and
 * index names, requires an internal name that is unique across all rows, and limits the length of
 * the text columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class MenuTypesRecordConfiguration : IEntityTypeConfiguration<MenuTypesRecord>
    {
        public void Configure(EntityTypeBuilder<MenuTypesRecord> entity)
        {
            entity.ToTable("MenuTypes", "parameter");

            entity.HasKey(e => e.MenuTypeId)
                .HasName("PK_MENUTYPES");

            entity.HasIndex(e => e.InternalName, "IX_MENUTYPES_NAME_UNIQUE")
                .IsUnique();

            entity.Property(e => e.InternalDescription).HasMaxLength(1000);

            entity.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);
        }
    }
}
