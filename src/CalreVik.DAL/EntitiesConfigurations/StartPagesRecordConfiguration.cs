/*
 * Maps start pages to parameter.StartPages. Each row has a required, unique internal name,
 * optional area, controller and action texts of up to 2000 characters, and two required flags that
 * have database defaults.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Z.EntityFramework.Plus;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class StartPagesRecordConfiguration : IEntityTypeConfiguration<StartPagesRecord>
    {
        public void Configure(EntityTypeBuilder<StartPagesRecord> builder)
        {
            builder.ToTable("StartPages", "parameter");

            builder.HasKey(e => e.StartPageId).HasName("PK_STARTPAGES");

            builder.HasIndex(e => new
            {
                e.InternalName
            }, "IX_STARTPAGES_INTERNALNAME_UNIQUE")
                .IsUnique();

            builder.Property(e => e.InternalDescription).HasMaxLength(2000);

            builder.Property(e => e.Area)
                .HasMaxLength(2000);

            builder.Property(e => e.Controller)
                .HasMaxLength(2000);

            builder.Property(e => e.Action)
                .HasMaxLength(2000);

            builder.Property(e => e.InternalName).HasMaxLength(500).IsRequired();

            // ValueGeneratedNever makes EF Core send the property's value on every insert. The
            // database default of 1 therefore applies only to rows inserted without this column,
            // such as by plain SQL.
            builder.Property(e => e.IsVisible)
                .HasDefaultValueSql("((1))")
                .ValueGeneratedNever()
                .IsRequired();

            // IsDefault follows the same rule, so an entity whose flag is left at its CLR default
            // is stored with that value, not 1.
            builder.Property(e => e.IsDefault)
                .HasDefaultValueSql("((1))")
                .ValueGeneratedNever()
                .IsRequired();
        }
    }
}
