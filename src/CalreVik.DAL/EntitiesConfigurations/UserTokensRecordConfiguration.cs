/*
 * Maps user tokens to security.UserTokens, each row owned by one user, with a required token value
 * of at most 255 characters.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class UserTokensRecordConfiguration : IEntityTypeConfiguration<UserTokensRecord>
    {
        public void Configure(EntityTypeBuilder<UserTokensRecord> builder)
        {
            _ = builder.ToTable("UserTokens", "security");

            _ = builder.HasKey(e => e.UserTokenId)
                .HasName("PK_USERTOKENS");

            _ = builder.Property(e => e.CreationTime)
                .HasPrecision(4)
                .HasDefaultValueSql("(getutcdate())");

            _ = builder.Property(e => e.DateDisabled)
                .HasPrecision(4);

            _ = builder.Property(e => e.DateUsage)
                .HasPrecision(4);

            _ = builder.Property(e => e.TokenValue)
                .IsRequired()
                .HasMaxLength(255);

            // ClientSetNull gives the database constraint no cascade: deleting a user whose tokens
            // still reference it is rejected unless those tokens are removed first, and EF only
            // nulls the key on tokens it is tracking.
            _ = builder.HasOne(d => d.Users).WithMany(p => p.UserTokens)
                .HasForeignKey(d => d.UserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_USERTOKENS_USERS");
        }
    }
}
