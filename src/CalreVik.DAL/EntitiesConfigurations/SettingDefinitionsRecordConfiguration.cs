/*
 * Maps setting definitions to the parameter.SettingDefinitions table for EF Core. Configure names
 * the primary key, makes a key unique within a usage and category, and bounds two text columns. It
 * also links each definition to a data type, a category, a usage and another definition acting as
 * its condition. Configure only shapes the model; it reads and writes no data.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Z.EntityFramework.Plus;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class SettingDefinitionsRecordConfiguration : IEntityTypeConfiguration<SettingDefinitionsRecord>
    {
        public void Configure(EntityTypeBuilder<SettingDefinitionsRecord> builder)
        {
            builder.ToTable("SettingDefinitions", "parameter");

            builder.HasKey(e => e.SettingDefinitionId).HasName("PK_SETTINGDEFINITIONS");

            // The same SettingKey may repeat across usages or categories. Only the exact triple
            // must be unique, so key X with usage 1 and category 2 can exist once.
            builder.HasIndex(e => new { e.SettingKey, e.SettingUsageId, e.SettingCategoryId }, "IX_SETTINGDEFINITIONS_SETTINGKEYUSAGECATEGORY_UNIQUE")
                .IsUnique();

            builder.Property(e => e.InternalDescription).HasMaxLength(2000);

            // IsUnicode(false) stores the key in a non-Unicode column capped at 100 characters.
            builder.Property(e => e.SettingKey)
                .IsRequired()
                .HasMaxLength(100)
                .IsUnicode(false);

            // ClientSetNull, used here and on the next three relationships, creates the database
            // constraint without a cascade. EF Core itself nulls the foreign key on tracked
            // dependents when the principal is deleted.
            builder.HasOne(d => d.DataTypes).WithMany(p => p.SettingDefinitions)
                .HasForeignKey(d => d.DataTypeId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_SETTINGDEFINITIONS_DATATYPES");

            builder.HasOne(d => d.SettingCategories).WithMany(p => p.SettingDefinitions)
                .HasForeignKey(d => d.SettingCategoryId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_SETTINGDEFINITIONS_SETTINGCATEGORIES");

            builder.HasOne(d => d.SettingUsages).WithMany(p => p.SettingDefinitions)
                .HasForeignKey(d => d.SettingUsageId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_SETTINGDEFINITIONS_SETTINGUSAGES");

            // This self-reference uses ConditionSettingDefinitionId as its foreign key.
            builder.HasOne(d => d.ConditionSettingDefinition).WithMany(p => p.SettingDefinitions)
                .HasForeignKey(d => d.ConditionSettingDefinitionId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_SETTINGDEFINITIONS_SETTINGDEFINITIONS");
        }
    }
}
