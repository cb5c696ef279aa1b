/*
 * Maps ActionTrackingRecord to statistic.ActionTracking for Entity Framework Core. Each row links
 * to metadata, a session and a context through named foreign keys, is covered by two composite
 * unique indexes, and gets its creation time from the database. The partial hook at the end runs
 * after all these mappings, so it can change any of them.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public partial class ActionTrackingRecordConfiguration : IEntityTypeConfiguration<ActionTrackingRecord>
    {
        public void Configure(EntityTypeBuilder<ActionTrackingRecord> builder)
        {
            builder.ToTable("ActionTracking", "statistic");

            builder.HasKey(e => e.ActionTrackingId)
                .HasName("PK_ACTIONTRACKING");


            builder.HasOne(d => d.Metadata)
                .WithMany(p => p.ActionTracking)
                .HasForeignKey(d => d.MetadataId)
                .HasConstraintName("FK_ACTIONTRACKING_METADATA");

            builder.HasOne(d => d.Sessions)
                .WithMany(p => p.ActionTracking)
                .HasForeignKey(d => d.SessionId)
                .HasConstraintName("FK_ACTIONTRACKING_SESSION");

            builder.HasOne(d => d.Contexts)
                .WithMany(p => p.ActionTracking)
                .HasForeignKey(d => d.ContextId)
                .HasConstraintName("FK_ACTIONTRACKING_CONTEXT");

            // Both composite indexes lead with ActionTrackingId and end with CreationTime; they
            // differ only in whether SessionId or MetadataId sits beside ContextId.
            builder.HasIndex(e => new { e.ActionTrackingId, e.SessionId, e.ContextId, e.CreationTime }, "IX_ACTIONTRACKING_SESSION_CONTEXT_UNIQUE")
                .IsUnique();

            builder.HasIndex(e => new { e.ActionTrackingId, e.ContextId, e.MetadataId, e.CreationTime }, "IX_ACTIONTRACKING_METADATA_UNIQUE")
                .IsUnique();

            // Precision 4 keeps four fractional-second digits. When the entity carries the CLR
            // default value, EF Core leaves the column out of the insert and SQL Server fills it
            // with getutcdate(), which is UTC.
            builder.Property(e => e.CreationTime)
                .HasPrecision(4)
                .HasDefaultValueSql("(getutcdate())");


            // Last step, so a partial implementation sees and can override every mapping above.
            OnConfigurationPartialBottom(builder);
        }

        partial void OnConfigurationPartialBottom(EntityTypeBuilder<ActionTrackingRecord> builder);
    }

}
