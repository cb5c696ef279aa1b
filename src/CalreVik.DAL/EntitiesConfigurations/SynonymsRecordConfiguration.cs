/*
 * Maps synonym records to the Synonyms table in the parameter schema. InternalName is unique, and
 * each row links to the users who created, updated and deleted it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class SynonymsRecordConfiguration : IEntityTypeConfiguration<SynonymsRecord>
    {
        public void Configure(EntityTypeBuilder<SynonymsRecord> builder)
        {
            builder.ToTable("Synonyms", "parameter");

            builder.HasKey(e => e.SynonymId)
                .HasName("PK_SYNONYMS");

            // The database checks this uniqueness, so saving a second row with an existing
            // InternalName fails in SaveChanges with a DbUpdateException, not earlier in EF.
            builder.HasIndex(e => e.InternalName, "IX_SYNONYMS_INTERNALNAME_UNIQUE")
                .IsUnique();

            builder.Property(e => e.InternalDescription)
                .HasMaxLength(1000);

            builder.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);

            builder.Property(e => e.Values)
                .IsRequired();

            // ValueGeneratedNever makes EF always send Applied on insert, so an entity with
            // Applied = false is stored as false. The database default of 1 only fills inserts
            // that omit the column, such as raw SQL inserts.
            builder.Property(e => e.Applied)
                .IsRequired()
                .HasDefaultValueSql("((1))")
                .ValueGeneratedNever();

            builder.HasOne(d => d.CreationUser)
                .WithMany(p => p.SynonymsCreated)
                .HasForeignKey(d => d.CreationUserId)
                .HasConstraintName("FK_SYNONYMS_USERSCREATION");

            builder.HasOne(d => d.UpdateUser)
                .WithMany(p => p.SynonymsUpdated)
                .HasForeignKey(d => d.UpdateUserId)
                .HasConstraintName("FK_SYNONYMS_USERSUPDATE");

            builder.HasOne(d => d.DeleteUser)
                .WithMany(p => p.SynonymsDeleted)
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_SYNONYMS_USERSDELETE");
        }
    }
}
