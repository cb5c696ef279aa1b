/*
 * Maps association link terminations to metadata.AssociationLinkTerminations, with length limits
 * on the text columns and a foreign key to their link type.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class AssociationLinkTerminationsRecordConfiguration : IEntityTypeConfiguration<AssociationLinkTerminationsRecord>
{
    public void Configure(EntityTypeBuilder<AssociationLinkTerminationsRecord> builder)
    {
        builder.ToTable("AssociationLinkTerminations", "metadata");

        builder.HasKey(e => e.AssociationLinkTerminationId).HasName("PK_ASSOCIATIONLINKTERMINATIONS");

        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        // IsRequired makes InternalName NOT NULL, and HasMaxLength caps the column at 500
        // characters.
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
        // IsUnicode(false) stores the keys as non-Unicode varchar(200), so characters outside the
        // column's code page are not kept.
        builder.Property(e => e.PictureKey).HasMaxLength(200).IsUnicode(false);
        builder.Property(e => e.StyleKey).HasMaxLength(200).IsUnicode(false);

        builder.HasOne(d => d.AssociationLinkTypes).WithMany(p => p.AssociationLinkTerminations).HasForeignKey(d => d.AssociationLinkTypeId).OnDelete(DeleteBehavior.ClientSetNull).HasConstraintName("FK_ASSOCIATIONLINKTERMINATIONS_ASSOCIATIONLINKTYPES");
    }
}
