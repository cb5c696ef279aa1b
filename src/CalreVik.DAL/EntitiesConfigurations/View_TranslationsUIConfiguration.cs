/*
 * Maps the keyless entity View_TranslationsUI onto the view parameter.View_TranslationsUI with
 * column lengths, Unicode settings and exact column names. It is queried only, because EF cannot
 * save an entity without a key. Its mapping matches the entities translation view plus the element
 * key, tag helper and data-annotation columns.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations;

public partial class View_TranslationsUIConfiguration : IEntityTypeConfiguration<View_TranslationsUI>
{
    public void Configure(EntityTypeBuilder<View_TranslationsUI> builder)
    {
        // Keyless, so EF Core returns untracked rows and SaveChanges cannot write them.
        builder.HasNoKey();

        builder.ToView("View_TranslationsUI", "parameter");

        builder.Property(e => e.DataAnnotationParameters)
            .IsUnicode(false)
            .HasMaxLength(1006);
        builder.Property(e => e.Description).HasMaxLength(4000);
        builder.Property(e => e.ElementStringKey)
            .HasMaxLength(500)
            .IsUnicode(false);
        // Explicit column names are required where the view's names contain spaces.
        builder.Property(e => e.Language_name)
            .HasMaxLength(200)
            .HasColumnName("Language name");
        builder.Property(e => e.Language_order).HasColumnName("Language order");
        builder.Property(e => e.RowID).HasColumnName("RowID");
        // Non-Unicode with a fixed maximum, so longer values fail at the database or are cut off
        // when parameters are sized.
        builder.Property(e => e.TagHelper)
            .IsUnicode(false)
            .HasMaxLength(1037);
        builder.Property(e => e.Tooltip).HasMaxLength(4000);
        // Required, so EF treats this column as non-nullable in the model.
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

    partial void OnConfigurationPartial(EntityTypeBuilder<View_TranslationsUI> builder);
}
