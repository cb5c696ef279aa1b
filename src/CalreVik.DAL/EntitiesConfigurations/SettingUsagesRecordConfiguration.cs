/*
 * Maps setting usages to parameter.SettingUsages. It gives the primary key a fixed constraint
 * name, requires a name of up to 500 characters that is unique across all rows, and limits the
 * description to 1000 characters.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Z.EntityFramework.Plus;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class SettingUsagesRecordConfiguration : IEntityTypeConfiguration<SettingUsagesRecord>
    {
        public void Configure(EntityTypeBuilder<SettingUsagesRecord> builder)
        {
            builder.ToTable("SettingUsages", "parameter");

            builder.HasKey(e => e.SettingUsageId).HasName("PK_SETTINGUSAGE");

            builder.HasIndex(e => e.InternalName, "IX_SETTINGUSAGES_NAME_UNIQUE")
                .IsUnique();

            builder.Property(e => e.InternalDescription).HasMaxLength(1000);

            builder.Property(e => e.InternalName).HasMaxLength(500).IsRequired();
        }
    }
}
