/*
 * Maps user accounts to security.Users: a unique login, audit timestamps kept to four fractional
 * digits, length and encoding limits on the text columns, and a default language. Three further
 * relations point back into the same table to record which user created, updated or deleted each
 * account.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;
public class UsersRecordConfiguration : IEntityTypeConfiguration<UsersRecord>
{
    public void Configure(EntityTypeBuilder<UsersRecord> builder)
    {
        _ = builder.ToTable("Users", "security");

        _ = builder.HasKey(e => e.UserId)
            .HasName("PK_USERS");

        _ = builder.HasIndex(e => e.Login, "IX_USERS_LOGIN_UNIQUE")
            .IsUnique();

        _ = builder.Property(e => e.CreationTime)
            .HasPrecision(4)
            .HasDefaultValueSql("(getutcdate())");

        _ = builder.Property(e => e.DeleteTime)
            .HasPrecision(4);

        // IsUnicode(false) makes Email, LDAPId, Password and PictureKey non-Unicode columns, so
        // characters outside the column's code page are not kept.
        _ = builder.Property(e => e.Email)
            .HasMaxLength(300)
            .IsUnicode(false);

        _ = builder.Property(e => e.FirstName)
            .HasMaxLength(300);

        _ = builder.Property(e => e.LastConnection)
            .HasPrecision(4);

        _ = builder.Property(e => e.LastName)
            .HasMaxLength(300);

        _ = builder.Property(e => e.LDAPId)
            .HasMaxLength(1000)
            .IsUnicode(false);

        _ = builder.Property(e => e.Login)
            .HasMaxLength(300);

        _ = builder.Property(e => e.Password)
            .HasMaxLength(1000)
            .IsUnicode(false);

        _ = builder.Property(e => e.PictureKey)
            .HasMaxLength(200)
            .IsUnicode(false);

        _ = builder.Property(e => e.UpdateTime)
            .HasPrecision(4);

        _ = builder.Property(e => e.VisibleForCustomer)
            .IsRequired()
            .ValueGeneratedNever()
            .HasDefaultValueSql("((1))");

        // These three self-references use separate navigation pairs (Users2/Users1,
        // Users3/Users11, Users4/Users12) so EF can tell the creation, delete and update links
        // apart; no OnDelete is set, so EF picks the delete behavior by convention from whether
        // each key is nullable.
        _ = builder.HasOne(d => d.Users2).WithMany(p => p.Users1)
            .HasForeignKey(d => d.CreationUserId)
            .HasConstraintName("FK_USERS_USERSCREATION");

        _ = builder.HasOne(d => d.Languages).WithMany(p => p.Users)
            .HasForeignKey(d => d.DefaultLanguageId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_USERS_LANGUAGES");

        _ = builder.HasOne(d => d.Users3).WithMany(p => p.Users11)
            .HasForeignKey(d => d.DeleteUserId)
            .HasConstraintName("FK_USERS_USERSDELETE");

        _ = builder.HasOne(d => d.Users4).WithMany(p => p.Users12)
            .HasForeignKey(d => d.UpdateUserId)
            .HasConstraintName("FK_USERS_USERSUPDATE");
    }
}
