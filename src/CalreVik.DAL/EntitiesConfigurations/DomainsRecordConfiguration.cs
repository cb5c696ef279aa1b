/*
 * Maps the domain record to parameter.Domains with creation and deletion audit columns, database
 * defaults, and links to the creating and deleting users.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class DomainsRecordConfiguration : IEntityTypeConfiguration<DomainsRecord>
{
    public void Configure(EntityTypeBuilder<DomainsRecord> builder)
    {
        builder.ToTable("Domains", "parameter");

        builder.HasKey(e => e.DomainId).HasName("PK_DOMAINS");

        // With DeleteTime in the key, (Sales, null) and (Sales, a delete time) can coexist, but
        // SQL Server treats nulls as equal here, so only one undeleted Sales row is allowed.
        builder.HasIndex(e => new { e.InternalName, e.DeleteTime }, "IX_DOMAINS_INTERNALNAME_UNIQUE").IsUnique();

        // When EF sends no value, the database fills CreationTime with the current UTC time.
        builder.Property(e => e.CreationTime)
            .HasPrecision(4)
            .HasDefaultValueSql("(getutcdate())");
        builder.Property(e => e.DeleteTime).HasPrecision(4);
        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
        // ValueGeneratedNever makes EF always send UserDeletable, so the default of 1 applies only
        // to inserts that leave the column out.
        builder.Property(e => e.UserDeletable)
            .IsRequired()
            .ValueGeneratedNever()
            .HasDefaultValueSql("((1))");

        builder.HasOne(d => d.Users).WithMany(p => p.Domains)
            .HasForeignKey(d => d.CreationUserId)
            .HasConstraintName("FK_DOMAINS_USERSCREATION");

        builder.HasOne(d => d.Users1).WithMany(p => p.Domains1)
            .HasForeignKey(d => d.DeleteUserId)
            .HasConstraintName("FK_DOMAINS_USERSDELETE");
    }
}
