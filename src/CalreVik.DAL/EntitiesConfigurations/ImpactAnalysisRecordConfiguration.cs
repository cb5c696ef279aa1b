/*
 * Maps impact analyses to the ImpactAnalysis table in the metadata schema, together with the
 * metadata item analysed. It records creation, update and deletion times, each with the user
 * behind it. The three user links stay apart through separate navigation pairs, each bound to its
 * own foreign key column: Users with ImpactAnalysis, Users1 with ImpactAnalysis1, and Users2 with
 * ImpactAnalysis2.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class ImpactAnalysisRecordConfiguration : IEntityTypeConfiguration<ImpactAnalysisRecord>
    {
        public void Configure(EntityTypeBuilder<ImpactAnalysisRecord> builder)
        {
            builder.ToTable("ImpactAnalysis", "metadata");

            builder.HasKey(e => e.ImpactAnalysisId)
                .HasName("PK_IMPACTANALYSIS");

            // Each of the three timestamps keeps four fractional-second digits.
            builder.Property(e => e.CreationTime).HasPrecision(4);

            builder.Property(e => e.DeleteTime).HasPrecision(4);

            builder.Property(e => e.UpdateTime).HasPrecision(4);

            // ClientSetNull creates no cascade in the database. Deleting the creating user or the
            // metadata item while analyses still point to it is refused, unless EF first clears
            // the key on tracked rows.
            builder.HasOne(d => d.Users)
                .WithMany(p => p.ImpactAnalysis)
                .HasForeignKey(d => d.CreationUserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_IMPACTANALYSIS_USERCREATION");

            builder.HasOne(d => d.Users1)
                .WithMany(p => p.ImpactAnalysis1)
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_IMPACTANALYSIS_USERDELETE");

            builder.HasOne(d => d.Metadata)
                .WithMany(p => p.ImpactAnalysis)
                .HasForeignKey(d => d.MetadataId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_IMPACTANALYSIS_METADATA");

            builder.HasOne(d => d.Users2)
                .WithMany(p => p.ImpactAnalysis2)
                .HasForeignKey(d => d.UpdateUserId)
                .HasConstraintName("FK_IMPACTANALYSIS_USERUPDATE");
        }
    }
}
