/*
 * Maps the context record to statistic.Contexts with ContextId as key and a required InternalName
 * of at most 500 characters that the unique index keeps distinct across rows.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ContextsRecordConfiguration : IEntityTypeConfiguration<ContextsRecord>
{
    public void Configure(EntityTypeBuilder<ContextsRecord> builder)
    {
        builder.ToTable("Contexts", "statistic");

        builder.HasKey(e => e.ContextId).HasName("PK_CONTEXT");

        builder.HasIndex(e => new { e.InternalName }, "IX_CONTEXT_INTERNALNAME_UNIQUE").IsUnique();

        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
    }
}
