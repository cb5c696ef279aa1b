/*
 * Maps stored field values to a table in the metadata schema. Each row holds a required value and
 * foreign keys to its field, language, association, metadata entry, schedule execution and
 * deletion record, plus the users who created and deleted it.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class FieldValuesRecordConfiguration : IEntityTypeConfiguration<FieldValuesRecord>
    {
        public void Configure(EntityTypeBuilder<FieldValuesRecord> builder)
        {
            _ = builder.ToTable("FieldValues", "metadata");

            _ = builder.HasKey(e => e.FieldValueId)
            .HasName("PK_FIELDVALUES");

            // Each of these three indexes starts with a parent id and ends with FieldValueId, so
            // the values of one association, metadata entry or schedule execution can be found and
            // read in key order; none of them is unique.
            _ = builder.HasIndex(e => new { e.AssociationId, e.FieldValueId }, "IX_FieldValues_AssociationId");

            _ = builder.HasIndex(e => new { e.MetadataId, e.FieldValueId }, "IX_FieldValues_MetadataId");

            _ = builder.HasIndex(e => new { e.ScheduleExecutionId, e.FieldValueId }, "IX_FieldValues_ScheduleExecutionId");

            // Precision 4 keeps four fractional-second digits when the column maps to a SQL Server
            // datetime2.
            _ = builder.Property(e => e.CreationTime)
                .HasPrecision(4);

            _ = builder.Property(e => e.Value)
                .IsRequired();

            _ = builder.Property(e => e.DeleteTime)
                .HasPrecision(4);

            _ = builder.HasOne(d => d.Associations)
                .WithMany(p => p.FieldValues)
                .HasForeignKey(d => d.AssociationId)
                .HasConstraintName("FK_FIELDVALUES_ASSOCIATIONS");

            // Two relationships point at users, so each one uses its own navigation pair, Users
            // with FieldValues for the creator and Users1 with FieldValues1 for the deleter;
            // mixing the sides would attach a key to the wrong collection.
            _ = builder.HasOne(d => d.Users)
                .WithMany(p => p.FieldValues)
                .HasForeignKey(d => d.CreationUserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FIELDVALUES_USERSCREATION");

            _ = builder.HasOne(d => d.Users1)
                .WithMany(p => p.FieldValues1)
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_FIELDVALUES_USERSDELETE");

            _ = builder.HasOne(d => d.Fields)
                .WithMany(p => p.FieldValues)
                .HasForeignKey(d => d.FieldId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FIELDVALUES_FIELDS");

            _ = builder.HasOne(d => d.Languages)
                .WithMany(p => p.FieldValues)
                .HasForeignKey(d => d.LanguageId)
                .HasConstraintName("FK_FIELDVALUES_LANGUAGES");

            _ = builder.HasOne(d => d.Metadata)
                .WithMany(p => p.FieldValues)
                .HasForeignKey(d => d.MetadataId)
                .HasConstraintName("FK_FIELDVALUES_METADATA");

            _ = builder.HasOne(d => d.ScheduleExecutionHistories)
                .WithMany(p => p.FieldValues)
                .HasForeignKey(d => d.ScheduleExecutionId)
                .HasConstraintName("FK_FIELDVALUES_SCHEDULEEXECUTIONHISTORIES");

            _ = builder.HasOne(d => d.Deletion)
                .WithMany(p => p.FieldValues)
                .HasForeignKey(d => d.DeletionId)
                .HasConstraintName("FK_FIELDVALUES_DELETION");
        }
    }
}
