/*
 * Maps licence keys to the Keys table in the licence schema, each linked to a licence module.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class LicenceKeysRecordConfiguration : IEntityTypeConfiguration<LicenceKeysRecord>
    {
        public void Configure(EntityTypeBuilder<LicenceKeysRecord> builder)
        {
            builder.ToTable("Keys", "licence");

            builder.HasKey(e => e.KeyId)
                .HasName("PK_KEYS");

            builder.HasIndex(e => e.Key, "IX_KEYS_KEY_UNIQUE")
                .IsUnique();

            // The relationship is declared one-to-many, but this unique index on ModuleId allows
            // at most one key per module. The key strings must also be unique.
            builder.HasIndex(e => e.ModuleId, "IX_KEYS_MODULEID_UNIQUE")
                .IsUnique();

            builder.Property(e => e.Key)
                .IsRequired()
                .HasMaxLength(500);

            builder.HasOne(d => d.Modules)
                .WithMany(p => p.Keys)
                .HasForeignKey(d => d.ModuleId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_KEYS_MODULES");
        }
    }
}
