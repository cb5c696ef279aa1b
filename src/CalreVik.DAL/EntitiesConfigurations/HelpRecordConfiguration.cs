/*
 * Maps help entries to the Help table in the parameter schema, one per area, controller and action
 * combination, each linked to the user who last updated it.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class HelpRecordConfiguration : IEntityTypeConfiguration<HelpRecord>
    {
        public void Configure(EntityTypeBuilder<HelpRecord> builder)
        {
            builder.ToTable("Help", "parameter");

            builder.HasKey(e => e.HelpId)
                .HasName("PK_HELP");

            // The Area, Controller, Action triple must be unique, so inserting a second help entry
            // for the same page fails in the database.
            builder.HasIndex(e => new { e.Area, e.Controller, e.Action }, "IX_AREA_CONTROLLER_ACTION_UNIQUE")
                .IsUnique();

            builder.HasIndex(e => new { e.Area, e.Controller, e.Action }, "UNIQUE_AREA_CONTROLLER_ACTION_UNIQUE")
                .IsUnique();

            // Action, Area and Controller are all non-Unicode columns of at most 50 characters.
            builder.Property(e => e.Action)
                .HasMaxLength(50)
                .IsUnicode(false);

            builder.Property(e => e.Area)
                .HasMaxLength(50)
                .IsUnicode(false);

            builder.Property(e => e.Controller)
                .HasMaxLength(50)
                .IsUnicode(false);

            builder.Property(e => e.UpdateTime).HasPrecision(4);

            builder.HasOne(d => d.Users)
                .WithMany(p => p.Help)
                .HasForeignKey(d => d.UpdateUserId)
                .HasConstraintName("FK_HELP_USERSUPDATE");
        }
    }
}
