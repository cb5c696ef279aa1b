/*
 * Maps application settings to parameter.ApplicationSettings. Each setting points to a setting
 * definition, and the server stamps its creation time in UTC. The class is internal, so it can be
 * applied only from within this assembly.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

internal class ApplicationSettingsRecordConfiguration : IEntityTypeConfiguration<ApplicationSettingsRecord>
{
    public void Configure(EntityTypeBuilder<ApplicationSettingsRecord> builder)
    {
        builder.ToTable("ApplicationSettings", "parameter");

        builder.HasKey(e => e.ApplicationSettingId).HasName("PK_APPLICATIONSETTINGS");

        // The unique index allows at most one setting per definition. So although the navigation
        // is declared one-to-many, the database never holds two rows for the same
        // SettingDefinitionId.
        builder.HasIndex(e => e.SettingDefinitionId, "IX_APPLICATIONSETTINGS_SETTINGDEFINITION_UNIQUE").IsUnique();

        builder.Property(e => e.CreationTime)
            .HasPrecision(4)
            .HasDefaultValueSql("(getutcdate())");

        // Definitions with settings cannot be deleted in the database without first removing or
        // detaching those settings.
        builder.HasOne(d => d.SettingDefinitions).WithMany(p => p.ApplicationSettings)
            .HasForeignKey(d => d.SettingDefinitionId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_APPLICATIONSETTINGS_SETTINGDEFINITIONS");
    }
}
