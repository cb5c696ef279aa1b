/*
 * Maps the entity linking a transition to a state it may start from, stored in
 * TransitionsStartStates in the workflow schema.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TransitionsStartStatesRecordConfiguration : IEntityTypeConfiguration<TransitionsStartStatesRecord>
    {
        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<CalreVik.DAL.Model.TransitionsStartStatesRecord> builder)
        {
            builder.ToTable("TransitionsStartStates", "workflow");

            builder.HasKey(e => e.TransitionsStartStatesId).HasName("PK_TRANSITIONSSTARTSTATES");
            // A given state and transition pair can appear in only one row, so inserting the same
            // pairing twice fails at the database.
            builder.HasIndex(e => new { e.StateId, e.TransitionId }, "IX_TRANSITIONSSTARTSTATES_STATE_TRANSITION_UNIQUE")
                        .IsUnique();

            // Both sides use ClientSetNull: deleting a state or transition makes EF clear the key
            // on tracked link rows instead of having the database cascade.
            builder.HasOne(d => d.States).WithMany(p => p.TransitionsStartStates)
                .HasForeignKey(d => d.StateId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TRANSITIONSSTARTSTATES_STATES");

            builder.HasOne(d => d.Transitions).WithMany(p => p.TransitionsStartStates)
                .HasForeignKey(d => d.TransitionId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TRANSITIONSSTARTSTATES_TRANSITIONS");
        }
    }
}
