/*
 * Maps tag assignments to the TagAssignments table in the metadata schema. Each row is tied to a
 * tag, an association, a metadata item, a deletion record, and the users who created and deleted
 * it; each principal exposes its side as a TagAssignments or TagAssignments1 collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TagAssignmentsRecordConfiguration : IEntityTypeConfiguration<TagAssignmentsRecord>
    {
        public void Configure(EntityTypeBuilder<TagAssignmentsRecord> builder)
        {
            builder.ToTable("TagAssignments", "metadata");

            builder.HasKey(e => e.TagAssignmentId)
                .HasName("PK_TAGASSIGNMENTS");

            builder.Property(e => e.CreationTime)
                .HasPrecision(4);

            builder.Property(e => e.DeleteTime)
                .HasPrecision(4);

            // With no OnDelete, EF picks the delete behaviour from the nullability of
            // AssociationId: cascade if it is required, ClientSetNull if it is optional. The
            // Users1, Metadata and Deletion links follow the same rule.
            builder.HasOne(d => d.Associations)
                .WithMany(p => p.TagAssignments)
                .HasForeignKey(d => d.AssociationId)
                .HasConstraintName("FK_TAGASSIGNMENTS_ASSOCIATIONS");

            // ClientSetNull gives the constraint no database delete action. EF clears
            // CreationUserId only on assignments it is tracking, so untracked assignments make
            // deleting the user fail at the constraint.
            builder.HasOne(d => d.Users)
                .WithMany(p => p.TagAssignments)
                .HasForeignKey(d => d.CreationUserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TAGASSIGNMENTS_CREATIONUSER");

            builder.HasOne(d => d.Users1)
                .WithMany(p => p.TagAssignments1)
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_TAGASSIGNMENTS_DELETEUSER");

            builder.HasOne(d => d.Metadata)
                .WithMany(p => p.TagAssignments)
                .HasForeignKey(d => d.MetadataId)
                .HasConstraintName("FK_TAGASSIGNMENTS_METADATA");

            // The same ClientSetNull rule applies to tags: a tag cannot be deleted in the database
            // while untracked assignments still reference it.
            builder.HasOne(d => d.Tags)
                .WithMany(p => p.TagAssignments)
                .HasForeignKey(d => d.TagId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TAGASSIGNMENTS_TAGS");

            builder.HasOne(d => d.Deletion)
                .WithMany(p => p.TagAssignments)
                .HasForeignKey(d => d.DeletionId)
                .HasConstraintName("FK_TAGASSIGNMENTS_DELETION");
        }
    }
}
