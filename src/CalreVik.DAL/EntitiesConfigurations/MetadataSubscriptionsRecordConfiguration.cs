/*
 * Configures Entity Framework Core to store subscription records in the MetadataSubscriptions
 * table of the metadata schema. It sets a named primary key, a unique index on the metadata and
 * user pair, and two named foreign keys.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class MetadataSubscriptionsRecordConfiguration : IEntityTypeConfiguration<MetadataSubscriptionsRecord>
    {
        public void Configure(EntityTypeBuilder<MetadataSubscriptionsRecord> builder)
        {
            builder.ToTable(@"MetadataSubscriptions", @"metadata");
            builder.HasKey(e => e.MetadataSubscriptionId).HasName(@"PK_METADATASUBSCRIPTION");

            // A given metadata row and user can be paired only once, so the database rejects a
            // second subscription with the same pair.
            builder.HasIndex(e => new { e.MetadataId, e.UserId }, @"IX_METADATASUBSCRIPTIONS_METADATA_USER_UNIQUE").IsUnique();


            // Each subscription belongs to one metadata row and one user, and each parent lists
            // its subscriptions.
            builder.HasOne(d => d.Metadata)
                .WithMany(p => p.MetadataSubscriptions)
                .HasForeignKey(d => d.MetadataId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName(@"FK_METADATASUBSCRIPTIONS_METADATA");

            builder.HasOne(d => d.Users)
                .WithMany(p => p.MetadataSubscriptions)
                .HasForeignKey(d => d.UserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName(@"FK_METADATASUBSCRIPTIONS_USER");
        }
    }
}
