/*
 * Maps the association record to metadata.Associations for Entity Framework Core, setting its key,
 * a filtered lookup index, column sizes, timestamp precision and foreign keys to definitions,
 * users, event triggers, states and deletions.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class AssociationsRecordConfiguration : IEntityTypeConfiguration<AssociationsRecord>
{
    public void Configure(EntityTypeBuilder<AssociationsRecord> builder)
    {
        builder.ToTable("Associations", "metadata");

        builder.HasKey(e => e.AssociationId).HasName("PK_ASSOCIATION");

        // The filter keeps only rows whose DeleteTime and DeleteUserId are both null, so rows
        // marked deleted are left out of this index.
        builder.HasIndex(e => new { e.AssociationId, e.DeleteTime, e.AssociationDefinitionId }, "IX_Associations_Performances")
            .HasFilter("([DeleteTime] IS NULL AND [DeleteUserId] IS NULL)");

        // Fixed length, 64 and non-Unicode together give a char(64) column on SQL Server, where
        // shorter values are padded with spaces.
        builder.Property(e => e.CompositeKey)
            .IsFixedLength()
            .HasMaxLength(64)
            .IsUnicode(false);
        builder.Property(e => e.ElementsSignature)
            .IsRequired()
            .HasMaxLength(60)
            .IsUnicode(false);
        // Precision 4 keeps four fractional-second digits on each of the three timestamps.
        builder.Property(e => e.CreationTime).HasPrecision(4);
        builder.Property(e => e.DeleteTime).HasPrecision(4);
        builder.Property(e => e.UpdateTime).HasPrecision(4);

        // With ClientSetNull, EF nulls AssociationDefinitionId on tracked associations when their
        // definition is deleted, and the database gets no cascade.
        builder.HasOne(d => d.AssociationDefinitions).WithMany(p => p.Associations)
            .HasForeignKey(d => d.AssociationDefinitionId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ASSOCIATIONS_ASSOCIATIONDEFINITION");

        // The three user links are told apart by key: Users2 uses CreationUserId, Users uses
        // DeleteUserId and Users1 uses UpdateUserId, each with its own inverse collection.
        builder.HasOne(d => d.Users2).WithMany(p => p.Associations2)
            .HasForeignKey(d => d.CreationUserId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ASSOCIATIONS_USERSCREATION");

        builder.HasOne(d => d.Users).WithMany(p => p.Associations)
            .HasForeignKey(d => d.DeleteUserId)
            .HasConstraintName("FK_ASSOCIATION_USERSDELETE");

        builder.HasOne(d => d.EventTriggers).WithMany(p => p.Associations)
            .HasForeignKey(d => d.EventTriggerId)
            .HasConstraintName("FK_ASSOCIATIONS_EVENTTRIGGERS");

        builder.HasOne(d => d.States).WithMany(p => p.Associations)
            .HasForeignKey(d => d.StateId)
            .HasConstraintName("FK_ASSOCIATIONS_STATES");

        builder.HasOne(d => d.Users1).WithMany(p => p.Associations1)
            .HasForeignKey(d => d.UpdateUserId)
            .HasConstraintName("FK_ASSOCIATION_USERSUPDATE");

        builder.HasOne(d => d.Deletion).WithMany(p => p.Associations)
            .HasForeignKey(d => d.DeletionId)
            .HasConstraintName("FK_ASSOCIATIONS_DELETION");
    }
}
