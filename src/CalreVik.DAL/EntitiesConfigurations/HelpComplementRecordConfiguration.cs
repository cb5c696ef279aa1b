/*
 * Maps help-complement records to the HelpComplement table in the parameter schema. It gives the
 * primary key and both foreign keys fixed names, so the constraints match the database. Each
 * record links to one help entry and to the user in UpdateUserId.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class HelpComplementRecordConfiguration : IEntityTypeConfiguration<HelpComplementRecord>
    {
        public void Configure(EntityTypeBuilder<HelpComplementRecord> builder)
        {
            builder.ToTable("HelpComplement", "parameter");

            builder.HasKey(e => e.HelpComplementId)
                .HasName("PK_HELPCOMPLEMENT");

            builder.Property(e => e.UpdateTime).HasPrecision(4);

            // With ClientSetNull the database does not cascade; deleting a help entry only makes
            // EF clear HelpId on complements it is tracking.
            builder.HasOne(d => d.Help)
                .WithMany(p => p.HelpComplement)
                .HasForeignKey(d => d.HelpId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_HELPCOMPLEMENT_HELP");

            builder.HasOne(d => d.Users)
                .WithMany(p => p.HelpComplement)
                .HasForeignKey(d => d.UpdateUserId)
                .HasConstraintName("FK_HELPCOMPLEMENT_USERSUPDATE");
        }
    }
}
