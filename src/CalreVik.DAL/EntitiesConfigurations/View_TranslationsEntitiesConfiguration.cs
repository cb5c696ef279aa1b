/*
 * Maps the keyless entity View_TranslationsEntities onto the view
 * parameter.View_TranslationsEntities and gives text lengths, Unicode settings and exact column
 * names for its translation columns. The view is read through EF rather than written.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations;

public partial class View_TranslationsEntitiesConfiguration : IEntityTypeConfiguration<View_TranslationsEntities>
{
    public void Configure(EntityTypeBuilder<View_TranslationsEntities> builder)
    {
        // With no key, EF Core never tracks these rows, so they can be queried but not inserted,
        // updated or deleted through the context.
        builder.HasNoKey();

        builder.ToView("View_TranslationsEntities", "parameter");

        builder.Property(e => e.Description).HasMaxLength(4000);
        // The view's column name contains a space, which a C# property cannot, so the name is
        // mapped explicitly. Language order below is mapped the same way.
        builder.Property(e => e.Language_name)
            .HasMaxLength(200)
            .HasColumnName("Language name");
        builder.Property(e => e.Language_order).HasColumnName("Language order");
        builder.Property(e => e.RowID);
        builder.Property(e => e.Tooltip).HasMaxLength(4000);
        // IsUnicode(false) maps to varchar rather than nvarchar.
        builder.Property(e => e.TranslationGroupKey)
            .IsRequired()
            .HasMaxLength(500)
            .IsUnicode(false);
        builder.Property(e => e.TranslationPath)
            .IsRequired()
            .HasMaxLength(160)
            .IsUnicode(false);

        OnConfigurationPartial(builder);
    }

    partial void OnConfigurationPartial(EntityTypeBuilder<View_TranslationsEntities> builder);
}
