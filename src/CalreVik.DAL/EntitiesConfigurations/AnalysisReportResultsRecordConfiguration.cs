/*
 * Maps analysis report results to the metadata.AnalysisReportResults table for EF Core. It sets
 * the key and a creation timestamp that the server fills in. It also declares two foreign keys,
 * one tying each row to its creating user and one to its metadata row.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class AnalysisReportResultsRecordConfiguration : IEntityTypeConfiguration<AnalysisReportResultsRecord>
{
    public void Configure(EntityTypeBuilder<AnalysisReportResultsRecord> builder)
    {
        builder.ToTable("AnalysisReportResults", "metadata");

        builder.HasKey(e => e.AnalysisReportResultId).HasName("PK_ANALYSISREPORTRESULT");

        // The database writes the current UTC time only when EF leaves CreationTime out of the
        // insert. Precision 4 keeps four fractional-second digits.
        builder.Property(e => e.CreationTime)
            .HasPrecision(4)
            .HasDefaultValueSql("(getutcdate())");
        
        builder.HasOne(d => d.Users).WithMany(p => p.AnalysisReportResults)
            .HasForeignKey(d => d.CreationUserId)
            .HasConstraintName("FK_FIELDS_USERS");
        
        // A database delete of a metadata row does not cascade. EF nulls MetadataId only on
        // tracked dependents, so any remaining referencing rows make the delete fail on this
        // constraint.
        builder.HasOne(d => d.Metadata).WithMany(p => p.AnalysisReportResults)
            .HasForeignKey(d => d.MetadataId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_FIELDS_METADATA");
    }
}
