/*
 * Maps association elements to metadata.AssociationElements. Each row places one metadata item in
 * an association under a given element definition, backed by two indexes and three foreign keys.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class AssociationElementsRecordConfiguration : IEntityTypeConfiguration<AssociationElementsRecord>
{
    public void Configure(EntityTypeBuilder<AssociationElementsRecord> builder)
    {
        builder.ToTable("AssociationElements", "metadata");

        builder.HasKey(e => e.AssociationElementId).HasName("PK_ASSOCIATIONLINK");

        // This index leads with MetadataId, so it serves lookups that start from a metadata item.
        // The unique index below cannot serve those lookups because it leads with AssociationId.
        builder.HasIndex(e => new { e.MetadataId, e.AssociationElementDefinitionId }, "IX_AssociationElement_Performances");

        // A metadata item may appear only once per element definition within an association. A
        // duplicate insert fails at SaveChanges.
        builder.HasIndex(e => new { e.AssociationId, e.MetadataId, e.AssociationElementDefinitionId }, "UNIQUE_ASSOCIATIONS_ASSOCIATIONELEMENTDEFINTIONS_METADATA").IsUnique();

        builder.HasOne(d => d.AssociationElementDefinitions).WithMany(p => p.AssociationElements).HasForeignKey(d => d.AssociationElementDefinitionId).OnDelete(DeleteBehavior.ClientSetNull).HasConstraintName("FK_ASSOCIATIONELEMENTS_ASSOCIATIONELEMENTDEFINITIONS");

        builder.HasOne(d => d.Associations).WithMany(p => p.AssociationElements).HasForeignKey(d => d.AssociationId).OnDelete(DeleteBehavior.ClientSetNull).HasConstraintName("FK_ASSOCIATIONELEMENTS_ASSOCIATIONS");

        builder.HasOne(d => d.Metadata).WithMany(p => p.AssociationElements).HasForeignKey(d => d.MetadataId).OnDelete(DeleteBehavior.ClientSetNull).HasConstraintName("FK_ASSOCIATIONELEMENTS_METADATA");
    }
}
