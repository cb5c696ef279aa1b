/*
 * Maps the join between workflow states and metadata visibility options to
 * workflow.StatesMetadataVisibilityOptions. The table has its own surrogate key and a unique index
 * on the pair. Both foreign keys use ClientSetNull, so deleting a state or an option does not
 * cascade in the database.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Z.EntityFramework.Plus;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class StatesMetadataVisibilityOptionsRecordConfiguration : IEntityTypeConfiguration<StatesMetadataVisibilityOptionsRecord>
    {
        public void Configure(EntityTypeBuilder<StatesMetadataVisibilityOptionsRecord> builder)
        {
            builder.ToTable("StatesMetadataVisibilityOptions", "workflow");

            builder.HasKey(e => e.StatesMetadataVisibilityOptionId).HasName("PK_STATESMETADATAVISIBILITYOPTIONS");

            // A state can hold each option only once. Inserting state 3 with option 7 twice fails
            // on this index even though the two rows get different surrogate keys.
            builder.HasIndex(e => new
            {
                e.StateId,
                e.MetadataVisibilityOptionId
            }, "IX_STATESMETADATAVISIBILITYOPTIONS_STATE_METADATAVISIBILITYOPTION_UNIQUE")
                .IsUnique();

            // Each option's StatesMetadataVisibilityOptions collection lists the states it is
            // attached to.
            builder.HasOne(d => d.MetadataVisibilityOptions).WithMany(p => p.StatesMetadataVisibilityOptions)
                .HasForeignKey(d => d.MetadataVisibilityOptionId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_STATESMETADATAVISIBILITYOPTIONS_METADATAVISIBILITYOPTIONS");

            builder.HasOne(d => d.States).WithMany(p => p.StatesMetadataVisibilityOptions)
                .HasForeignKey(d => d.StateId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_STATEMETADATAVISIBILITYOPTIONS_STATES");
        }
    }
}
