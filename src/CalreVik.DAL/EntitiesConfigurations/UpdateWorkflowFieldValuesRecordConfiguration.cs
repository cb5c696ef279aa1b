/*
 * Maps rows of the UpdateWorkflowFieldValues table in the workflow schema, each tying one field
 * value to a workflow and an event trigger.
 */
using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace CalreVik.DAL.EntitiesConfigurations
{
    public class UpdateWorkflowFieldValuesRecordConfiguration : IEntityTypeConfiguration<UpdateWorkflowFieldValuesRecord>
    {
        public void Configure(EntityTypeBuilder<UpdateWorkflowFieldValuesRecord> builder)
        {
            builder.ToTable("UpdateWorkflowFieldValues", "workflow");

            builder.HasKey(e => e.UpdateWorkflowFieldValuesId)
                .HasName("PK_UPDATEWORKFLOWFIELDVALUES");

            // The index is unique on FieldValueId, so although FieldValues is configured
            // one-to-many below, the database accepts at most one row per field value.
            builder.HasIndex(e => e.FieldValueId, "IX_UPDATEWORKFLOWFIELDVALUES_FIELDVALUEID_UNIQUE")
                .IsUnique();

            // All three relationships use ClientSetNull. The database does not cascade deletes,
            // and EF Core only nulls the foreign key on dependents it is tracking when the
            // principal is deleted.
            builder.HasOne(d => d.EventTriggers)
                .WithMany(p => p.UpdateWorkflowFieldValues)
                .HasForeignKey(d => d.EventTriggerId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_UPDATEWORKFLOWFIELDVALUES_EVENTTRIGGERS");

            builder.HasOne(d => d.FieldValues)
                .WithMany(p => p.UpdateWorkflowFieldValues)
                .HasForeignKey(d => d.FieldValueId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_UPDATEWORKFLOWFIELDVALUES_FIELDVALUES");

            builder.HasOne(d => d.Workflows)
                .WithMany(p => p.UpdateWorkflowFieldValues)
                .HasForeignKey(d => d.WorkflowId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_UPDATEWORKFLOWFIELDVALUES_WORKFLOWS");
        }
    }
}
