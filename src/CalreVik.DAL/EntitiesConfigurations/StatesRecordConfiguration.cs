/*
 * Maps workflow states to workflow.States, where rows carry DeleteTime and DeleteUserId to record
 * deletion. Two unique indexes include DeleteTime, so their rules are checked together with the
 * delete time. Each state belongs to a workflow, records its creator and its deleting user, and
 * may point to a transition used on expiration.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Z.EntityFramework.Plus;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class StatesRecordConfiguration : IEntityTypeConfiguration<StatesRecord>
    {
        public void Configure(EntityTypeBuilder<StatesRecord> builder)
        {
            builder.ToTable("States", "workflow");

            builder.HasKey(e => e.StateId).HasName("PK_STATES");

            // Two state names in a workflow clash only when WorkflowId, InternalName and
            // DeleteTime all match. A row whose DeleteTime differs from another's can reuse that
            // name.
            builder.HasIndex(e => new
            {
                e.WorkflowId,
                e.InternalName,
                e.DeleteTime
            }, "IX_STATES_WORKFLOW_INTERNALNAME_UNIQUE")
                .IsUnique();

            // The filter indexes only rows with IsStart = 1, so non-start states never collide.
            // Among start states, a workflow may have only one per DeleteTime value.
            builder.HasIndex(e => new
            {
                e.WorkflowId,
                e.IsStart,
                e.DeleteTime
            }, "IX_STATES_WORKFLOW_ISSTART_UNIQUE")
                .HasFilter("([IsStart]=(1))")
                .IsUnique();

            builder.Property(e => e.CreationTime).HasPrecision(4).HasDefaultValueSql("(getutcdate())");

            builder.Property(e => e.DeleteTime).HasPrecision(4);

            // The colour text is stored in a non-Unicode column of at most 50 characters.
            builder.Property(e => e.DisplayColor)
                .HasMaxLength(50)
                .IsUnicode(false);

            builder.Property(e => e.InternalDescription).HasMaxLength(1000);

            builder.Property(e => e.InternalName)
                .HasMaxLength(500)
                .IsRequired();

            builder.HasOne(d => d.Users).WithMany(p => p.States)
                .HasForeignKey(d => d.CreationUserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_STATES_USERSCREATION");

            // Users and Users1 separate the creator and deleter links. This relationship and the
            // expiration transition set no OnDelete, so EF Core chooses their behaviour from the
            // foreign key's nullability.
            builder.HasOne(d => d.Users1).WithMany(p => p.States1)
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_STATES_USERSDELETE");

            builder.HasOne(d => d.Transitions).WithMany(p => p.States)
                .HasForeignKey(d => d.ExpirationTransitionId)
                .HasConstraintName("FK_STATES_TRANSITIONEXPIRATION");

            builder.HasOne(d => d.Workflows).WithMany(p => p.States)
                .HasForeignKey(d => d.WorkflowId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_STATES_WORKFLOWS");
        }
    }
}
