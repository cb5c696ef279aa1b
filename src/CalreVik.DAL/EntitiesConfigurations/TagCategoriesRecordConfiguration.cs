/*
 * Maps tag categories to the TagCategories table in the metadata schema, limiting name and
 * description lengths and giving Visible a database default.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TagCategoriesRecordConfiguration : IEntityTypeConfiguration<TagCategoriesRecord>
    {
        public void Configure(EntityTypeBuilder<TagCategoriesRecord> builder)
        {
            builder.ToTable("TagCategories", "metadata");

            builder.HasKey(e => e.TagCategoryId)
                .HasName("PK_TAGCATEGORES");

            builder.Property(e => e.InternalDescription)
                .HasMaxLength(1000);

            builder.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);

            // EF always writes Visible on insert, so false is saved as given. The default of 1
            // applies only to inserts outside EF that omit the column.
            builder.Property(e => e.Visible)
                .IsRequired()
                .HasDefaultValueSql("((1))")
                .ValueGeneratedNever();
        }
    }
}
