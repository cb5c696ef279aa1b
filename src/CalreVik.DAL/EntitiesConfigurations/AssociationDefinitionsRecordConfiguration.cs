/*
 * Maps association definitions to the metadata.AssociationDefinitions table for Entity Framework
 * Core. It sets the key, the column defaults and precision, and the foreign keys to link types,
 * link terminations, two user roles and a field.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class AssociationDefinitionsRecordConfiguration : IEntityTypeConfiguration<AssociationDefinitionsRecord>
{
    public void Configure(EntityTypeBuilder<AssociationDefinitionsRecord> builder)
    {
        builder.ToTable("AssociationDefinitions", "metadata");

        builder.HasKey(e => e.AssociationDefinitionId).HasName("PK_METADATATYPESASSOCIATIONS");

        // The database fills the creation time with getutcdate() when no value is sent. Precision
        // 4 keeps four fractional-second digits, as it does for DeleteTime.
        builder.Property(e => e.CreationTime).HasPrecision(4).HasDefaultValueSql("(getutcdate())");
        builder.Property(e => e.DeleteTime).HasPrecision(4);
        // ValueGeneratedNever makes EF always send these flags on insert, so a false value is
        // stored as false rather than replaced by the default of 1. The SQL defaults only apply to
        // inserts made outside EF.
        builder.Property(e => e.IsVisible).IsRequired().HasDefaultValueSql("((1))").ValueGeneratedNever();
        builder.Property(e => e.UserDeletable).IsRequired().HasDefaultValueSql("((1))").ValueGeneratedNever();
        builder.Property(e => e.DisplayFieldForImpactAnalysis).IsRequired().HasDefaultValueSql("((0))").ValueGeneratedNever();

        builder.HasOne(d => d.AssociationLinkTypes).WithMany(p => p.AssociationDefinitions).HasForeignKey(d => d.AssociationLinkTypeId).OnDelete(DeleteBehavior.ClientSetNull).HasConstraintName("FK_METADATATYPESASSOCIATIONS_AssociationLinkTypes");

        builder.HasOne(d => d.Users).WithMany(p => p.AssociationDefinitions).HasForeignKey(d => d.CreationUserId).HasConstraintName("FK_ASSOCIATIONDEFINITIONS_USERSCREATION");

        builder.HasOne(d => d.Users1).WithMany(p => p.AssociationDefinitions1).HasForeignKey(d => d.DeleteUserId).HasConstraintName("FK_ASSOCIATIONDEFINITIONS_USERSDELETE");

        builder.HasOne(d => d.AssociationLinkTerminations).WithMany(p => p.AssociationDefinitions).HasForeignKey(d => d.ReferenceDataLinkTerminationId).HasConstraintName("FK_ASSOCIATIONDEFINITIONS_");

        // This is a one-to-one relationship with the key on this side. EF adds a unique index on
        // FieldIdForImpactAnalysis, so two definitions cannot point to the same field.
        builder.HasOne(d => d.FieldDisplayForImpactAnalysis).WithOne(p => p.AssociationDefinitionForImpactAnalysis).HasForeignKey<AssociationDefinitionsRecord>(d => d.FieldIdForImpactAnalysis).HasConstraintName("FK_ASSOCIATIONDEFINITIONS_FIELDS");
    }
}
