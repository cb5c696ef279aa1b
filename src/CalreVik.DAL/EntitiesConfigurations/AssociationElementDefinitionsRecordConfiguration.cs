/*
 * Maps association element definitions to metadata.AssociationElementDefinitions, linking each one
 * to its association definition, link termination and metadata type.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class AssociationElementDefinitionsRecordConfiguration : IEntityTypeConfiguration<AssociationElementDefinitionsRecord>
{
    public void Configure(EntityTypeBuilder<AssociationElementDefinitionsRecord> builder)
    {
        builder.ToTable("AssociationElementDefinitions", "metadata");

        builder.HasKey(e => e.AssociationElementDefinitionId).HasName("PK_ASSOCIATIONELEMENTDEFINITONS");

        // With ClientSetNull, EF nulls this foreign key on tracked dependents when their principal
        // is deleted, but the database constraint takes no delete action. The database therefore
        // rejects deleting a principal whose dependents were not loaded.
        builder.HasOne(d => d.AssociationDefinitions).WithMany(p => p.AssociationElementDefinitions).HasForeignKey(d => d.AssociationDefinitionId).OnDelete(DeleteBehavior.ClientSetNull).HasConstraintName("FK_ASSOCIATIONELEMENTDEFINITIONS_ASSOCIATIONDEFINITIONS");

        builder.HasOne(d => d.AssociationLinkTerminations).WithMany(p => p.AssociationElementDefinitions).HasForeignKey(d => d.AssociationLinkTerminationId).OnDelete(DeleteBehavior.ClientSetNull).HasConstraintName("FK_ASSOCIATIONELEMENTDEFINITIONS_ASSOCIATIONLINKTERMINATIONS");

        builder.HasOne(d => d.MetadataTypes).WithMany(p => p.AssociationElementDefinitions).HasForeignKey(d => d.MetadataTypeId).OnDelete(DeleteBehavior.ClientSetNull).HasConstraintName("FK_ASSOCIATIONELEMENTDEFINITIONS_METADATATYPES");
    }
}
