/*
 * Maps association link types to metadata.AssociationLinkTypes with their key and text length
 * limits. Terminations and definitions reference these rows.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class AssociationLinkTypesRecordConfiguration : IEntityTypeConfiguration<AssociationLinkTypesRecord>
{
    public void Configure(EntityTypeBuilder<AssociationLinkTypesRecord> builder)
    {
        builder.ToTable("AssociationLinkTypes", "metadata");

        builder.HasKey(e => e.AssociationLinkTypeId).HasName("PK_AssociationLinkTypes");

        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        // InternalName is NOT NULL and capped at 500 characters, half the limit on the
        // description.
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
    }
}
