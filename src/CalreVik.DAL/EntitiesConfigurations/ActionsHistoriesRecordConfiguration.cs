/*
 * Maps ActionsHistoriesRecord to workflow.ActionsHistories for Entity Framework Core. Each history
 * row points to an action and a creating user, and optionally to an association and metadata. Two
 * filtered unique indexes keep action and creation time unique per association or per metadata
 * item. The database fills the creation time, and a partial hook runs after all mappings.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public partial class ActionsHistoriesRecordConfiguration : IEntityTypeConfiguration<ActionsHistoriesRecord>
    {
        public void Configure(EntityTypeBuilder<ActionsHistoriesRecord> builder)
        {
            builder.ToTable("ActionsHistories", "workflow");

            builder.HasKey(e => e.ActionsHistoryId)
                .HasName("PK_ACTIONSHISTORIES");

            // Filtered on AssociationId IS NOT NULL, so rows without an association are left out;
            // two such rows with the same ActionId and CreationTime do not clash here.
            builder.HasIndex(e => new { e.AssociationId, e.ActionId, e.CreationTime }, "IX_ACTIONSHISTORIES_ACTION_ASSOCIATION_CREATIONTIME_UNIQUE")
                .IsUnique()
                .HasFilter("([AssociationId] IS NOT NULL)");

            // Same rule keyed on MetadataId. A row holding both keys is checked by both indexes,
            // and a row holding neither is checked by none.
            builder.HasIndex(e => new { e.MetadataId, e.ActionId, e.CreationTime }, "IX_ACTIONSHISTORIES_ACTION_METADATA_CREATIONTIME_UNIQUE")
                .IsUnique()
                .HasFilter("([MetadataId] IS NOT NULL)");

            // Four fractional-second digits; SQL Server fills the UTC time when the insert omits
            // the column.
            builder.Property(e => e.CreationTime)
                .HasPrecision(4)
                .HasDefaultValueSql("(getutcdate())");

            builder.Property(e => e.Message)
                .HasMaxLength(500);

            // ClientSetNull adds no database cascade. EF Core clears ActionId only on history rows
            // it is tracking, and the constraint decides what happens to the rest. The Users
            // relation below follows the same rule.
            builder.HasOne(d => d.Actions)
                .WithMany(p => p.ActionsHistories)
                .HasForeignKey(d => d.ActionId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_ACTIONSHISTORIES_ACTIONS");

            builder.HasOne(d => d.Associations)
                .WithMany(p => p.ActionsHistories)
                .HasForeignKey(d => d.AssociationId)
                .HasConstraintName("FK_ACTIONSHISTORIES_ASSOCIATIONS");

            builder.HasOne(d => d.Users)
                .WithMany(p => p.ActionsHistories)
                .HasForeignKey(d => d.CreationUserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_ACTIONSHISTORIES_USERS");

            builder.HasOne(d => d.Metadata)
                .WithMany(p => p.ActionsHistories)
                .HasForeignKey(d => d.MetadataId)
                .HasConstraintName("FK_ACTIONSHISTORIES_METADATA");


            OnConfigurationPartialBottom(builder);
        }

        partial void OnConfigurationPartialBottom(EntityTypeBuilder<ActionsHistoriesRecord> builder);
    }
}
