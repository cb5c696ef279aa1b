/*
 * Maps export file records to export.ExportFiles, linking each to the creating user and a language
 * and letting the database fill the creation time.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class ExportFilesRecordConfiguration : IEntityTypeConfiguration<ExportFilesRecord>
    {
        public void Configure(EntityTypeBuilder<ExportFilesRecord> builder)
        {
            builder.ToTable("ExportFiles", "export");

            builder.HasKey(e => e.ExportFileId).HasName("PK_EXPORTFILE");

            builder.Property(e => e.DomainIds).HasMaxLength(1000);
            builder.Property(e => e.ExportContextKey).HasMaxLength(300);
            builder.Property(e => e.ExportEntityKey).HasMaxLength(300);
            builder.Property(e => e.FilterTypeKey).HasMaxLength(300);

            // No OnDelete is set for the user and language links, so their delete behaviour
            // follows EF conventions for required or optional foreign keys.
            builder.HasOne(d => d.Users).WithMany(p => p.ExportFiles)
                .HasForeignKey(d => d.CreationUserId)
                .HasConstraintName("FK_EXPORTFILE_USER");

            builder.HasOne(d => d.Languages).WithMany(p => p.ExportFiles)
                .HasForeignKey(d => d.LanguageId)
                .HasConstraintName("FK_EXPORTFILE_LANGUAGE");

            builder.HasIndex(e => new { e.ExportFileId, e.CreationUserId, e.CreationTime }, "IX_EXPORTFILE_USER_UNIQUE")
                .IsUnique();

            // When EF leaves CreationTime to the database, getdate() stores the server's local
            // time with four fractional-second digits, unlike the getutcdate() default on field
            // categories.
            builder.Property(e => e.CreationTime)
                .HasPrecision(4)
                .HasDefaultValueSql("(getdate())");
        }


    }
}
