/*
 * Maps the MetadataTasks table in the Task schema, a link row joining a metadata record to a task.
 * Both links use ClientSetNull, so deleting a loaded metadata record or task makes EF null the
 * foreign key on tracked link rows instead of the database cascading.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class MetadataTasksRecordConfiguration : IEntityTypeConfiguration<MetadataTasksRecord>
{
    public void Configure(EntityTypeBuilder<MetadataTasksRecord> builder)
    {
        builder.ToTable("MetadataTasks", "Task");

        builder.HasKey(e => e.MetadataTaskId).HasName("PK_MetadataTasks");

        builder.HasOne(d => d.Metadata).WithMany(p => p.MetadataTasks)
            .HasForeignKey(d => d.MetadataId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_METADATATASKS_METADATA");

        builder.HasOne(d => d.Tasks).WithMany(p => p.MetadataTasks)
            .HasForeignKey(d => d.TaskId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_TASKS_TASKS");
    }
}
