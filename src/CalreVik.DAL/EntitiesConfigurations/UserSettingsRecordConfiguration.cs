/*
 * Maps per-user setting values to security.UserSettings, one row per user and setting definition,
 * with a creation timestamp filled by the database.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;
public class UserSettingsRecordConfiguration : IEntityTypeConfiguration<UserSettingsRecord>
{
    public void Configure(EntityTypeBuilder<UserSettingsRecord> builder)
    {
        _ = builder.ToTable("UserSettings", "security");

        _ = builder.HasKey(e => e.UserSettingId)
            .HasName("PK_USERSETTINGS");

        _ = builder.HasIndex(e => new { e.UserId, e.SettingDefinitionId }, "IX_USERSETTINGS_USERIDSETTINGDEFINITIONID_UNIQUE")
            .IsUnique();

        // Because a SQL default is configured, EF leaves CreationTime out of the insert while it
        // still holds its CLR default and reads back the server's UTC time; precision 4 keeps four
        // fractional-second digits.
        _ = builder.Property(e => e.CreationTime)
            .HasPrecision(4)
            .HasDefaultValueSql("(getutcdate())");

        _ = builder.HasOne(d => d.SettingDefinitions).WithMany(p => p.UserSettings)
            .HasForeignKey(d => d.SettingDefinitionId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_USERSETTINGS_SETTINGDEFINITIONS");

        _ = builder.HasOne(d => d.Users).WithMany(p => p.UserSettings)
            .HasForeignKey(d => d.UserId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_USERSETTINGS_USERS");
    }
}
