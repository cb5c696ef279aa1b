/*
 * Maps menu records to the Menus table in the parameter schema and stores the Action, Area,
 * Controller, Parameters and PictureKey columns as length-limited non-Unicode text. It also links
 * each menu to its menu type and to a parent menu in the same table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;
using System;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class MenusRecordConfiguration : IEntityTypeConfiguration<MenusRecord>
    {
        public void Configure(EntityTypeBuilder<MenusRecord> entity)
        {
            entity.ToTable("Menus", "parameter");

            entity.HasKey(e => e.MenuId)
                .HasName("PK_MENUS");


            // Internal names only need to be unique within one menu type: a name may exist under
            // type 1 and under type 2, but not twice under type 1.
            entity.HasIndex(e => new { e.MenuTypeId, e.InternalName }, "IX_MENUS_TYPE_INTERNALNAME_UNIQUE")
                .IsUnique();

            entity.Property(e => e.Action)
                .HasMaxLength(2000)
                .IsUnicode(false);

            entity.Property(e => e.Area)
                .HasMaxLength(2000)
                .IsUnicode(false);

            // ValueGeneratedNever makes EF always send the property's current value on insert, so
            // the SQL default of 1 only applies to rows inserted outside EF.
            entity.Property(e => e.Clickable)
                .IsRequired()
                .HasDefaultValueSql("((1))")
                .ValueGeneratedNever();

            entity.Property(e => e.Controller)
                .HasMaxLength(2000)
                .IsUnicode(false);

            entity.Property(e => e.InternalDescription).HasMaxLength(1000);

            entity.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);

            entity.Property(e => e.Parameters)
                .HasMaxLength(2000)
                .IsUnicode(false);

            entity.Property(e => e.PictureKey)
                .HasMaxLength(100)
                .IsUnicode(false);

            entity.HasOne(d => d.MenuTypes)
                .WithMany(p => p.Menus)
                .HasForeignKey(d => d.MenuTypeId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_MENUS_MENUTYPES");

            // ParentMenuId points at another Menus row, reached through Menus2. Menus1 collects
            // the rows that name this menu as their parent.
            entity.HasOne(d => d.Menus2)
                .WithMany(p => p.Menus1)
                .HasForeignKey(d => d.ParentMenuId)
                .HasConstraintName("FK_MENUS_MENUS");
        }
    }
}
