/*
 * Maps the "security" schema table that links roles to workflow transitions, keyed by
 * RoleRightWorkflowTransitionsId. A unique index allows at most one row per role/transition pair,
 * and both foreign keys use ClientSetNull.
 */
namespace CalreVik.DAL.EntitiesConfigurations;

using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public partial class RoleRightWorkflowTransitionsRecordConfiguration : IEntityTypeConfiguration<RoleRightWorkflowTransitionsRecord>
{
    public void Configure(EntityTypeBuilder<RoleRightWorkflowTransitionsRecord> builder)
    {
        builder.ToTable("RoleRightWorkflowTransitions", "security");

        builder.HasKey(e => e.RoleRightWorkflowTransitionsId).HasName("PK_ROLERIGHTWORKFLOWTRANSITIONS");

        // For example, rows (RoleId 3, TransitionId 9) and (3, 10) can both exist, but a second
        // (3, 9) is rejected on save.
        builder.HasIndex(e => new { e.RoleId, e.TransitionId }, "IX_ROLERIGHTWORKFLOWTRANSITIONS_ROLE_TRANSITION_UNIQUE").IsUnique();

        builder.HasOne(d => d.Roles).WithMany(p => p.RoleRightWorkflowTransitions)
            .HasForeignKey(d => d.RoleId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ROLERIGHTWORKFLOWTRANSITIONS_ROLES");

        // Deleting a transition through EF sets TransitionId to null on the loaded link rows
        // instead of removing them.
        builder.HasOne(d => d.Transitions).WithMany(p => p.RoleRightWorkflowTransitions)
            .HasForeignKey(d => d.TransitionId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ROLERIGHTWORKFLOWTRANSITIONS_TRANSITIONS");


        // Extension hook for the other part of the partial class, and it runs after all mappings.
        OnConfigurePartial(builder);
    }

    partial void OnConfigurePartial(EntityTypeBuilder<RoleRightWorkflowTransitionsRecord> builder);
}
