/*
 * Maps user action history rows to the UserActions table in the history schema, each linked to the
 * user who performed the action.
 */
using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace CalreVik.DAL.EntitiesConfigurations
{
    public class UserActionsRecordConfiguration : IEntityTypeConfiguration<UserActionsRecord>
    {
        public void Configure(EntityTypeBuilder<UserActionsRecord> builder)
        {
            builder.ToTable("UserActions", "history");

            builder.HasKey(e => e.UserActionId)
                .HasName("PK_USERACTIONS");

            // Stored with four fractional-second digits. If EventTime is left at its CLR default
            // on insert, the database fills it with the current UTC time through getutcdate().
            builder.Property(e => e.EventTime)
                .HasPrecision(4)
                .HasDefaultValueSql("(getutcdate())");

            builder.Property(e => e.EventType)
                .IsRequired()
                .HasMaxLength(1000);

            // ObjectId and ObjectType are optional and capped at 1000 characters.
            builder.Property(e => e.ObjectId)
                .HasMaxLength(1000);

            builder.Property(e => e.ObjectType)
                .HasMaxLength(1000);

            builder.HasOne(d => d.Users)
                .WithMany(p => p.UserActions)
                .HasForeignKey(d => d.UserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_USERACTIONHISTORY_USERS");
        }
    }
}
