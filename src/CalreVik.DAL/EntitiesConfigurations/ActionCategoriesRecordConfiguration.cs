/*
 * Maps ActionCategoriesRecord to the workflow.ActionCategories table for Entity Framework Core,
 * with a named primary key, a unique InternalName index and column length limits, then passes the
 * builder to an optional partial hook.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public partial class ActionCategoriesRecordConfiguration : IEntityTypeConfiguration<ActionCategoriesRecord>
    {
        public void Configure(EntityTypeBuilder<ActionCategoriesRecord> builder)
        {
            builder.ToTable("ActionCategories", "workflow");

            builder.HasKey(e => e.ActionCategoryId)
                .HasName("PK_ACTIONCATEGORY");

            builder.HasIndex(e => e.InternalName, "IX_ACTIONCATEGORIES_INTERNALNAME_UNIQUE")
                .IsUnique();

            builder.Property(e => e.InternalDescription)
                .HasMaxLength(1000);

            builder.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);


            // Runs last so another part of this partial class can add to or change the mappings
            // above; with no implementing part the call does nothing.
            OnConfigurationPartialBottom(builder);
        }

        partial void OnConfigurationPartialBottom(EntityTypeBuilder<ActionCategoriesRecord> builder);
    }
}
