/*
 * Maps tags to the Tags table in the metadata schema, setting text limits and time precision. Each
 * tag is linked to its category and to the users who created, updated and deleted it. TagId is the
 * principal key that TagAssignments rows reference through their TagId foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class TagsRecordConfiguration : IEntityTypeConfiguration<TagsRecord>
    {
        public void Configure(EntityTypeBuilder<TagsRecord> builder)
        {
            builder.ToTable("Tags", "metadata");

            builder.HasKey(e => e.TagId)
                .HasName("PK_TAGS");

            // IsUnicode(false) stores Color as a non-Unicode string column of up to 50 characters
            // (varchar on SQL Server).
            builder.Property(e => e.Color)
                .HasMaxLength(50)
                .IsUnicode(false);

            builder.Property(e => e.CreationTime)
                .HasPrecision(4);

            builder.Property(e => e.DeleteTime)
                .HasPrecision(4);

            builder.Property(e => e.InternalDescription)
                .HasMaxLength(1000);

            builder.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);

            builder.Property(e => e.UpdateTime)
                .HasPrecision(4);

            builder.Property(e => e.Visible)
                .IsRequired()
                .HasDefaultValueSql("((1))")
                .ValueGeneratedNever();

            // CreationUserId uses ClientSetNull, so when its creator is deleted EF clears it only
            // on tags it is tracking. The other three links take EF's default delete behaviour for
            // the nullability of their key.
            builder.HasOne(d => d.Users)
                .WithMany(p => p.Tags)
                .HasForeignKey(d => d.CreationUserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TAGS_CREATIONUSER");

            builder.HasOne(d => d.Users1)
                .WithMany(p => p.Tags1)
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_TAGS_DELETEUSER");

            builder.HasOne(d => d.TagCategories)
                .WithMany(p => p.Tags)
                .HasForeignKey(d => d.TagCategoryId)
                .HasConstraintName("FK_TAGS_TAGCATEGORY");

            builder.HasOne(d => d.Users2)
                .WithMany(p => p.Tags2)
                .HasForeignKey(d => d.UpdateUserId)
                .HasConstraintName("FK_TAGS_UPDATEUSER");
        }
    }
}
