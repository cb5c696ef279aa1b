/*
 * Maps failed stored-procedure execution records to the StoredProcedureExecutionsFailed table in
 * the technical schema, with column limits, time precision and two links to user rows. When this
 * configuration is applied while the model is built, EF Core calls Configure once. The key and
 * constraint names given here are the ones migrations create in the database.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class StoredProcedureExecutionsFailedRecordConfiguration : IEntityTypeConfiguration<StoredProcedureExecutionsFailedRecord>
    {
        public void Configure(EntityTypeBuilder<StoredProcedureExecutionsFailedRecord> builder)
        {
            builder.ToTable("StoredProcedureExecutionsFailed", "technical");

            builder.HasKey(e => e.StoredProcedureExecutionsFailedId)
                .HasName("PK_STOREDPROCEDUREEXECUTIONSFAILED");

            builder.Property(e => e.Schema)
                .IsRequired()
                .HasMaxLength(100);

            builder.Property(e => e.StoredProcedure)
                .IsRequired()
                .HasMaxLength(100);

            builder.Property(e => e.ParameterName)
                .IsRequired()
                .HasMaxLength(100);

            builder.Property(e => e.Parameter)
                .IsRequired();

            builder.Property(e => e.ParameterType)
                .IsRequired()
                .HasMaxLength(500);

            // Declared with no facets, so its column type and nullability follow the property's
            // CLR type and EF conventions.
            builder.Property(e => e.ErrorMessage);

            // HasPrecision(4) keeps four digits of precision on these columns; for date/time
            // values that means four fractional-second digits, and finer parts are not stored.
            builder.Property(e => e.ExecutionTime)
                .HasPrecision(4)
                .IsRequired();

            builder.Property(e => e.CatchUpTime)
                .HasPrecision(4);

            builder.Property(e => e.DeleteTime)
                .HasPrecision(4);

            builder.HasOne(d => d.CatchUpUser)
                .WithMany(p => p.StoredProcedureExecutionsFailedReExecuted)
                .HasForeignKey(d => d.CatchUpUserId)
                .HasConstraintName("FK_STOREDPROCEDUREEXECUTIONSFAILED_USERS_CREATE");

            // Neither side has a navigation, so the foreign key exists in the model and the
            // database, but DeleteUserId can only be read as a raw id.
            builder.HasOne<UsersRecord>()
                .WithMany()
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_STOREDPROCEDUREEXECUTIONSFAILED_USERS_DELETE");
        }
    }
}
