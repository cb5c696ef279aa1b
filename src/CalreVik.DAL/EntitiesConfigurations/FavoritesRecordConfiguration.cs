/*
 * Maps user favorites to metadata.Favorites, each row linking one user to one metadata item.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class FavoritesRecordConfiguration : IEntityTypeConfiguration<FavoritesRecord>
    {
        public void Configure(EntityTypeBuilder<FavoritesRecord> builder)
        {
            builder.ToTable("Favorites", "metadata");

            builder.HasKey(e => e.FavoriteId).HasName("PK_FAVORITE");
            // A user can mark a given metadata item only once, because a repeated MetadataId and
            // UserId pair is rejected by this unique index.
            builder.HasIndex(e => new { e.MetadataId, e.UserId }, "IX_FAVORITES_METADATA_USER_UNIQUE")
                .IsUnique();

            // ClientSetNull on both links means removing a metadata item or user clears the key
            // only on favorites EF is tracking, with no cascade in the database.
            builder.HasOne(d => d.Metadata).WithMany(p => p.Favorites)
                .HasForeignKey(d => d.MetadataId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FAVORITES_METADATA");

            builder.HasOne(d => d.Users).WithMany(p => p.Favorites)
                .HasForeignKey(d => d.UserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FAVORITES_USER");


        }

    }
}
