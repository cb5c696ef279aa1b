/*
 * Maps metadata comment records to the MetadataComments table in the metadata schema. Each comment
 * is linked to metadata, an association, a deletion record, a parent comment, and three users in
 * the creation, update and deletion roles.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class MetadataCommentsRecordConfiguration : IEntityTypeConfiguration<MetadataCommentsRecord>
    {
        public void Configure(EntityTypeBuilder<MetadataCommentsRecord> entity)
        {
            entity.ToTable("MetadataComments", "metadata");

            entity.HasKey(e => e.MetadataCommentId)
                .HasName("PK_METADATACOMMENTS");

            // Precision 4 keeps four fractional-second digits, so times are stored to 0.1 ms.
            entity.Property(e => e.CreationTime).HasPrecision(4);

            entity.Property(e => e.DeleteTime).HasPrecision(4);

            entity.Property(e => e.UpdateTime).HasPrecision(4);

            // AnswersCount has no column, so EF neither loads nor saves it. It only holds what
            // code assigns after loading.
            entity.Ignore(e => e.AnswersCount);

            entity.HasOne(d => d.Associations)
                .WithMany(p => p.MetadataComments)
                .HasForeignKey(d => d.AssociationId)
                .HasConstraintName("FK_METADATACOMMENTS_ASSOCIATIONS");

            // Three relationships target the user type, so each one pairs its own navigation,
            // inverse collection and key column. Only the creator link uses ClientSetNull.
            entity.HasOne(d => d.Users)
                .WithMany(p => p.MetadataComments)
                .HasForeignKey(d => d.CreationUserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_METADATACOMMENTS_USERSCREATION");

            entity.HasOne(d => d.Users1)
                .WithMany(p => p.MetadataComments1)
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_METADATACOMMENTS_USERSDELETE");

            // MetadataCommentParentId points at another comment through MetadataComments2.
            // MetadataComments1 lists the comments that point back at this one.
            entity.HasOne(d => d.MetadataComments2)
                .WithMany(p => p.MetadataComments1)
                .HasForeignKey(d => d.MetadataCommentParentId)
                .HasConstraintName("FK_METADATACOMMENT_METADATACOMMENTPARENT");

            entity.HasOne(d => d.Metadata)
                .WithMany(p => p.MetadataComments)
                .HasForeignKey(d => d.MetadataId)
                .HasConstraintName("FK_METADATACOMMENTS_METADATA");

            entity.HasOne(d => d.Users3)
                .WithMany(p => p.MetadataComments3)
                .HasForeignKey(d => d.UpdateUserId)
                .HasConstraintName("FK_METADATACOMMENTS_USERSUPDATE");

            entity.HasOne(d => d.Deletion)
                .WithMany(p => p.UserComments)
                .HasForeignKey(d => d.DeletionId)
                .HasConstraintName("FK_METADATACOMMENTS_DELETION");
        }
    }
}
