/*
 * Maps ActionsRecord to workflow.Actions for Entity Framework Core, with a named key, a unique,
 * required InternalName of up to 500 characters and a link to its action category. A partial hook
 * runs after these mappings.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace CalreVik.DAL.EntitiesConfigurations
{
    public partial class ActionsRecordConfiguration : IEntityTypeConfiguration<ActionsRecord>
    {
        public void Configure(EntityTypeBuilder<ActionsRecord> builder)
        {
            builder.ToTable("Actions", "workflow");

            builder.HasKey(e => e.ActionId)
                .HasName("PK_ACTIONS");

            builder.HasIndex(e => e.InternalName, "IX_ACTION_INTERNALNAME_UNIQUE")
                .IsUnique();

            builder.Property(e => e.InternalDescription)
                .HasMaxLength(1000);

            builder.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);

            // ClientSetNull: deleting a category does not cascade to its actions in the database;
            // EF Core only clears ActionCategoryId on actions it is tracking.
            builder.HasOne(d => d.ActionCategories)
                .WithMany(p => p.Actions)
                .HasForeignKey(d => d.ActionCategoryId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_ACTIONCATEGORIES_ACTIONS");


            OnConfigurationPartialBottom(builder);
        }

        partial void OnConfigurationPartialBottom(EntityTypeBuilder<ActionsRecord> builder);
    }
}
