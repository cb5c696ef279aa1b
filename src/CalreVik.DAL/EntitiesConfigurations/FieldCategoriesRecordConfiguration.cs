/*
 * Maps field categories to metadata.FieldCategories with soft-delete tracking: creation and
 * deletion each record a time and a user, and the flag columns carry SQL defaults.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class FieldCategoriesRecordConfiguration : IEntityTypeConfiguration<FieldCategoriesRecord>
    {
        public void Configure(EntityTypeBuilder<FieldCategoriesRecord> builder)
        {
            builder.ToTable("FieldCategories", "metadata");

            builder.HasKey(e => e.FieldCategoryId).HasName("PK_FIELDCATEGORIES");

            // Including DeleteTime lets a name repeat across rows with different DeleteTime
            // values, e.g. a live "X" beside one deleted earlier. SQL Server treats NULLs as equal
            // here, so two "X" rows with null DeleteTime still conflict.
            builder.HasIndex(e => new { e.InternalName, e.DeleteTime }, "IX_FIELDCATEGORIES_INTERNALNAME_UNIQUE")
                .IsUnique();

            builder.Property(e => e.CreationTime)
                .HasPrecision(4)
                .HasDefaultValueSql("(getutcdate())");
            builder.Property(e => e.DeleteTime).HasPrecision(4);
            builder.Property(e => e.InternalDescription).HasMaxLength(1000);
            builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
            // ValueGeneratedNever makes EF always write the property's value, so a new entity left
            // at false is stored as 0, and the ((1)) default applies only to inserts made outside
            // EF.
            builder.Property(e => e.IsVisible)
                .IsRequired()
                .ValueGeneratedNever()
                .HasDefaultValueSql("((1))");
            builder.Property(e => e.UserDeletable)
                .IsRequired()
                .ValueGeneratedNever()
                .HasDefaultValueSql("((1))");
            builder.Property(e => e.UserUpdatable)
                .IsRequired()
                .ValueGeneratedNever()
                .HasDefaultValueSql("((1))");
            // Without ValueGeneratedNever, EF omits Gather on insert when it holds false, and the
            // database supplies ((0)).
            builder.Property(e => e.Gather)
                .IsRequired()
                .HasDefaultValueSql("((0))");
            builder.Property(e => e.PictureKey)
                .HasMaxLength(200)
                .IsUnicode(false);
            builder.HasOne(d => d.Users).WithMany(p => p.FieldCategories)
                .HasForeignKey(d => d.CreationUserId)
                .HasConstraintName("FK_FIELDCATEGORIES_CREATIONUSER");

            // Users1 and FieldCategories1 form a second link to the user table, told apart from
            // the creation link by DeleteUserId.
            builder.HasOne(d => d.Users1).WithMany(p => p.FieldCategories1)
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_FIELDCATEGORIES_DELETEUSER");
        
        }

    }
}
