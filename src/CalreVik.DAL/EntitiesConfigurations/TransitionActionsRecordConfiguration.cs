/*
 * Maps the link entity that ties one action to one transition, stored in TransitionActions in the
 * workflow schema, with a foreign key to each side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TransitionActionsRecordConfiguration : IEntityTypeConfiguration<TransitionActionsRecord>
    {
        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<CalreVik.DAL.Model.TransitionActionsRecord> builder)
        {
            builder.ToTable("TransitionActions", "workflow");

            builder.HasKey(e => e.TransitionActionId).HasName("PK_TRANSITIONACTIONS");

            // With ClientSetNull, deleting an action makes EF null the key on tracked link rows,
            // while the database constraint itself does not cascade; the transition side below
            // behaves the same.
            builder.HasOne(d => d.Actions).WithMany(p => p.TransitionActions)
                .HasForeignKey(d => d.ActionId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TRANSITIONACTIONS_ACTIONS");

            builder.HasOne(d => d.Transitions).WithMany(p => p.TransitionActions)
                .HasForeignKey(d => d.TransitionId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TRANSITIONACTIONS_TRANSITIONS");
        }
    }
}
