/*
 * EF Core mapping of WorkflowsRecord onto workflow.Workflows. It sets the named key, a unique name
 * and DeleteTime index, and timestamp and text columns. It also declares three relationships, to
 * the creating user, the deleting user and a default transition, and ends with a partial hook for
 * extra configuration.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations;

public partial class WorkflowsRecordConfiguration : IEntityTypeConfiguration<WorkflowsRecord>
{
    public void Configure(EntityTypeBuilder<WorkflowsRecord> builder)
    {
        builder.ToTable("Workflows", "workflow");

        builder.HasKey(e => e.WorkflowId).HasName("PK_WORKFLOWS");

        // A name may recur only with a different DeleteTime, and SQL Server's NULL handling allows
        // one row per name whose DeleteTime is null.
        builder.HasIndex(e => new { e.InternalName, e.DeleteTime }, "IX_WORKFLOWS_INTERNALNAME_UNIQUE").IsUnique();

        builder.Property(e => e.CreationTime).HasDefaultValueSql("(getutcdate())").HasPrecision(4);
        builder.Property(e => e.DeleteTime).HasPrecision(4);
        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);

        // ClientSetNull: deleting a tracked user makes EF null CreationUserId on workflows loaded
        // in the context, but the database constraint takes no action on delete.
        builder.HasOne(d => d.Users).WithMany(p => p.Workflows)
            .HasForeignKey(d => d.CreationUserId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_WORKFLOWS_USERSCREATION");

        // Default delete behavior applies here and below and follows from whether the foreign key
        // property is nullable.
        builder.HasOne(d => d.Transitions).WithMany(p => p.Workflows)
            .HasForeignKey(d => d.DefaultTransitionId)
            .HasConstraintName("FK_WORKFLOWS_DEFAULTTRANSITION");

        // Users and Users1 both point to users, and the separate inverse collections Workflows and
        // Workflows1 keep the creation and deletion links apart.
        builder.HasOne(d => d.Users1).WithMany(p => p.Workflows1)
            .HasForeignKey(d => d.DeleteUserId)
            .HasConstraintName("FK_WORKFLOWS_USERSDELETE");

        OnConfigurationPartial(builder);
    }

    partial void OnConfigurationPartial(EntityTypeBuilder<WorkflowsRecord> builder);
}
