/*
 * Maps API tokens to the security.ApiTokens table. It requires creation and expiration dates, a
 * name of up to 30 characters and a type of up to 5 characters. Each token is linked to one user
 * through UserId.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class ApiTokensRecordConfiguration : IEntityTypeConfiguration<ApiTokensRecord>
{
    public void Configure(EntityTypeBuilder<ApiTokensRecord> builder)
    {
        builder.ToTable("ApiTokens", "security");

        builder.HasKey(e => e.TokenId).HasName("PK_APITOKENS");

        // This default uses getdate(), the server's local time, not the UTC getutcdate() used by
        // the other CreationTime columns. It applies only when EF omits the column on insert.
        builder.Property(e => e.CreationDate).IsRequired()
            .HasPrecision(4)
            .HasDefaultValueSql("(getdate())");

        builder.Property(e => e.ExpirationDate).IsRequired()
            .HasPrecision(4);
        
        builder.Property(e => e.TokenName)
            .IsRequired()
            .HasMaxLength(30);

        // A Type value longer than 5 characters is rejected by the column, not trimmed.
        builder.Property(e => e.Type)
            .IsRequired()
            .HasMaxLength(5);

        builder.HasOne(d => d.User).WithMany(p => p.ApiTokens)
            .HasForeignKey(d => d.UserId)
            .HasConstraintName("FK_APITOKENS_USER");
    }
}
