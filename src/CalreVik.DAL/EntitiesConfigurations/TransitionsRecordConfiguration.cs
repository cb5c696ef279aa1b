/*
 * Maps transitions to the Transitions table in the workflow schema, with two composite unique
 * indexes, audit timestamps and text limits, and links each transition to its arrival state and to
 * the users who created and deleted it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TransitionsRecordConfiguration : IEntityTypeConfiguration<TransitionsRecord>
    {
        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<CalreVik.DAL.Model.TransitionsRecord> builder)
        {
            builder.ToTable("Transitions", "workflow");

            builder.HasKey(e => e.TransitionId).HasName("PK_TRANSITIONS");
            // Uniqueness holds over TransitionId, InternalName and DeleteTime taken together, not
            // over any single column.
            builder.HasIndex(e => new { e.TransitionId, e.InternalName, e.DeleteTime }, "IX_TRANSITIONS_WORKFLOW_INTERNALNAME_UNIQUE")
                        .IsUnique();

            // The filter limits this index to rows whose IsStart is 1, so rows that are not start
            // transitions are never checked against it.
            builder.HasIndex(e => new { e.TransitionId, e.IsStart }, "IX_TRANSITIONS_WORKFLOW_ISSTART_UNIQUE")
                        .IsUnique()
                        .HasFilter("([IsStart]=(1))");

            builder.Property(e => e.CreationTime).HasPrecision(4).HasDefaultValueSql("(getutcdate())");
            builder.Property(e => e.DeleteTime).HasPrecision(4);
            builder.Property(e => e.InternalDescription).HasMaxLength(1000);
            builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);

            builder.HasOne(d => d.States1).WithMany(p => p.Transitions1)
                .HasForeignKey(d => d.ArrivalStateId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TRANSITIONS_STATES");

            builder.HasOne(d => d.Users).WithMany(p => p.Transitions)
                .HasForeignKey(d => d.CreationUserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TRANSITIONS_USERSCREATION");

            // Unlike the two relationships above, this one sets no OnDelete, so EF's convention
            // default for the key's nullability applies.
            builder.HasOne(d => d.Users1).WithMany(p => p.Transitions1)
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_TRANSITIONS_USERSDELETE");

        }
    }
}
