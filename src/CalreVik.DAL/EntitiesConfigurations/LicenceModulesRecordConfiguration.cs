/*
 * Maps licence modules to the Modules table in the licence schema. Every module needs a unique
 * internal name of up to 500 characters and an internal description of up to 1000. Keys refer to
 * modules through the relationship set in the keys configuration.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class LicenceModulesRecordConfiguration : IEntityTypeConfiguration<LicenceModulesRecord>
    {
        public void Configure(EntityTypeBuilder<LicenceModulesRecord> builder)
        {
            builder.ToTable("Modules", "licence");

            builder.HasKey(e => e.ModuleId)
                .HasName("PK_MODULES");

            builder.HasIndex(e => e.InternalName, "IX_MODULES_INTERNALNAME_UNIQUE")
                .IsUnique();

            builder.Property(e => e.InternalDescription)
                .IsRequired()
                .HasMaxLength(1000);

            builder.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);
        }
    }
}
