/*
 * Maps user sessions onto statistic.Sessions. Each session is tied to a user and records its start
 * time, its last API use and a required duration.
 */
namespace CalreVik.DAL.EntitiesConfigurations
{
    #region Using Directives

    using CalreVik.DAL.Model;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    #endregion

    public class SessionsRecordConfiguration : IEntityTypeConfiguration<SessionsRecord>
{
    public void Configure(EntityTypeBuilder<SessionsRecord> builder)
    {
        builder.ToTable("Sessions", "statistic");

        builder.HasKey(e => e.SessionId)
            .HasName("PK_SESSION");

        builder.HasIndex(e => new { e.SessionId, e.UserId, e.CreationTime }, "IX_SESSION_USER_UNIQUE")
            .IsUnique();

        builder.Property(e => e.CreationTime).HasPrecision(4)
            .HasDefaultValueSql("(getutcdate())");

        // This default reads the server's local clock through getdate, while CreationTime uses
        // getutcdate. On insert, the two columns can differ by the server's time zone offset.
        builder.Property(e => e.LastApiUseTime).HasPrecision(4)
            .HasDefaultValueSql("(getdate())");

        builder.HasOne(d => d.Users)
            .WithMany(p => p.Session)
            .HasForeignKey(d => d.UserId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_SESSION_USER");

        builder.Property(e => e.Duration)
            .IsRequired();
    }
}
}
