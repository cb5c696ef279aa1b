/*
 * Maps the record linking a workflow, an event trigger, a metadata type and an association
 * definition onto a table in the "workflow" schema, with its key, two filtered unique indexes and
 * four foreign keys. EF Core calls Configure while it builds the model, and the partial hook at
 * the end lets another part of the class add or change settings.
 */
namespace CalreVik.DAL.EntitiesConfigurations;

using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public partial class MetadataTypesWorkflowsRecordConfiguration : IEntityTypeConfiguration<MetadataTypesWorkflowsRecord>
{
    public void Configure(EntityTypeBuilder<MetadataTypesWorkflowsRecord> builder)
    {
        builder.ToTable("MetadataTypesWorkflows", "workflow");

        builder.HasKey(e => e.MetadataTypesWorkflowId).HasName("PK_METADATATYPESWORKFLOWS");

        // The filter applies uniqueness only to rows that have an association definition. Several
        // rows with EventTriggerId 5 and a null AssociationDefinitionId can exist, but a second
        // (5, 7) row is rejected.
        builder.HasIndex(e => new { e.EventTriggerId, e.AssociationDefinitionId }, "IX_METADATATYPESWORKFLOWS_WORKFLOW_EVENTTRIGGER_ASSOCIATIONDEFINITION_UNIQUE")
            .IsUnique()
            .HasFilter("([AssociationDefinitionId] IS NOT NULL)");

        // The same rule holds for metadata types: only rows with a non-null MetadataTypeId need a
        // unique trigger/type pair.
        builder.HasIndex(e => new { e.EventTriggerId, e.MetadataTypeId }, "IX_METADATATYPESWORKFLOWS_WORKFLOW_EVENTTRIGGER_METADATATYPE_UNIQUE")
            .IsUnique()
            .HasFilter("([MetadataTypeId] IS NOT NULL)");

        builder.HasOne(d => d.AssociationDefinitions).WithMany(p => p.MetadataTypesWorkflows)
            .HasForeignKey(d => d.AssociationDefinitionId)
            .HasConstraintName("FK_METADATATYPESWORKFLOWS_ASSOCIATIONDEFINITIONS");

        // With ClientSetNull, deleting a tracked trigger makes EF null EventTriggerId on the
        // dependents it has loaded. The constraint is not set to cascade.
        builder.HasOne(d => d.EventTriggers).WithMany(p => p.MetadataTypesWorkflows)
            .HasForeignKey(d => d.EventTriggerId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_METADATATYPESWORKFLOWS_EVENTTRIGGERS");

        builder.HasOne(d => d.MetadataTypes).WithMany(p => p.MetadataTypesWorkflows)
            .HasForeignKey(d => d.MetadataTypeId)
            .HasConstraintName("FK_METADATATYPESWORKFLOWS_METADATATYPES");

        builder.HasOne(d => d.Workflows).WithMany(p => p.MetadataTypesWorkflows)
            .HasForeignKey(d => d.WorkflowId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_METADATATYPESWORKFLOWS_WORKFLOWS");


        // This runs after every mapping above, so the partial hook can override them. If the hook
        // has no implementation, the call does nothing.
        OnConfigurePartial(builder);
    }

    partial void OnConfigurePartial(EntityTypeBuilder<MetadataTypesWorkflowsRecord> builder);
}
