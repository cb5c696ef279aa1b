/*
 * EF Core mapping of WeightsRecord onto parameter.Weights, with a named key, a unique internal
 * name and two boolean flags whose defaults come from the database.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations;

public partial class WeightsRecordConfiguration : IEntityTypeConfiguration<WeightsRecord>
{
    public void Configure(EntityTypeBuilder<WeightsRecord> builder)
    {
        builder.ToTable("Weights", "parameter");

        builder.HasKey(e => e.WeightingId).HasName("PK_WEIGHTS");

        // Unlike the value-list and workflow indexes, DeleteTime is not part of this index, so an
        // InternalName can occur only once in the table.
        builder.HasIndex(e => e.InternalName, "IX_WEIGHTING_INTERNALNAME_UNIQUE").IsUnique();

        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
        // ValueGeneratedNever makes EF always send IsDefault and IsVisible, so the SQL defaults of
        // 0 and 1 apply only to inserts made outside EF.
        builder.Property(e => e.IsDefault).IsRequired().ValueGeneratedNever().HasDefaultValueSql("((0))");
        builder.Property(e => e.IsVisible).IsRequired().ValueGeneratedNever().HasDefaultValueSql("((1))");

        OnConfigurationPartial(builder);
    }

    partial void OnConfigurationPartial(EntityTypeBuilder<WeightsRecord> builder);
}
