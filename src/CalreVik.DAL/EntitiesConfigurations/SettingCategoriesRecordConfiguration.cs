/*
 * Maps setting categories onto parameter.SettingCategories, where each category has a required,
 * unique internal name.
 */
namespace CalreVik.DAL.EntitiesConfigurations
{
    #region Using Directives

    using CalreVik.DAL.Model;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    #endregion

    public class SettingCategoriesRecordConfiguration : IEntityTypeConfiguration<SettingCategoriesRecord>
{
    public void Configure(EntityTypeBuilder<SettingCategoriesRecord> builder)
    {
        builder.ToTable("SettingCategories", "parameter");

        builder.HasKey(e => e.SettingCategoryId)
            .HasName("PK_SETTINGCATEGORIES");

        // The unique index makes the database reject a second category with the same InternalName,
        // which is required and at most 500 characters.
        builder.HasIndex(e => e.InternalName, "IX_SETTINGCATEGORIES_NAME_UNIQUE")
            .IsUnique();

        builder.Property(e => e.InternalDescription).HasMaxLength(2000);

        builder.Property(e => e.InternalName)
            .HasMaxLength(500)
            .IsRequired();
    }
}
}
