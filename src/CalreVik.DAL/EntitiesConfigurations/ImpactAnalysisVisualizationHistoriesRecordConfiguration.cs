/*
 * Maps each viewing of an impact analysis to the ImpactAnalysisVisualizationHistories table in the
 * metadata schema. It ties every row to its analysis and to the viewing user. VisualizationTime
 * keeps four fractional-second digits.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class ImpactAnalysisVisualizationHistoriesRecordConfiguration : IEntityTypeConfiguration<ImpactAnalysisVisualizationHistoriesRecord>
    {
        public void Configure(EntityTypeBuilder<ImpactAnalysisVisualizationHistoriesRecord> builder)
        {
            builder.ToTable("ImpactAnalysisVisualizationHistories", "metadata");

            builder.HasKey(e => e.VisualizationId)
                .HasName("PK_IMPACTANALYSISVISUALIZATIONHISTORIES");

            builder.Property(e => e.VisualizationTime).HasPrecision(4);

            // With ClientSetNull the database does not remove history rows when their analysis is
            // deleted; EF only clears ImpactAnalysisId on rows it is tracking.
            builder.HasOne(d => d.ImpactAnalysis)
                .WithMany(p => p.ImpactAnalysisVisualizationHistories)
                .HasForeignKey(d => d.ImpactAnalysisId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_IMPACTANALYSISVISUALIZATIONHISTORIES_USERUPDATE");

            builder.HasOne(d => d.Users)
                .WithMany(p => p.ImpactAnalysisVisualizationHistories)
                .HasForeignKey(d => d.VisualizationUserId)
                .HasConstraintName("FK_IMPACTANALYSISVISUALIZATIONHISTORIES_USERVISUALIZATION");
        }
    }
}
