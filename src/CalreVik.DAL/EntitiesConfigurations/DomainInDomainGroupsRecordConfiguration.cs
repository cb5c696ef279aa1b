/*
 * Maps the join table parameter.DomainInDomainGroups, which pairs domains with domain groups so
 * one domain can belong to several groups and one group can hold several domains.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class DomainInDomainGroupsRecordConfiguration : IEntityTypeConfiguration<DomainInDomainGroupsRecord>
{
    public void Configure(EntityTypeBuilder<DomainInDomainGroupsRecord> builder)
    {
        builder.ToTable("DomainInDomainGroups", "parameter");

        builder.HasKey(e => e.DomainInDomainGroupsId).HasName("PK_DOMAININDOMAINGROUPS");

        // The pair stays unique although each row has its own key, so adding domain 5 to group 2
        // twice fails on the second insert.
        builder.HasIndex(e => new { e.DomainId, e.DomainGroupId }, "IX_DOMAININDOMAINGROUPS_DOMAINID_DOMAINGROUPID_UNIQUE").IsUnique();

        // With ClientSetNull on both links, deleting a domain or group makes EF null the key on
        // tracked membership rows rather than the database cascading.
        builder.HasOne(d => d.DomainGroups).WithMany(p => p.DomainInDomainGroups)
            .HasForeignKey(d => d.DomainGroupId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_DOMAININDOMAINGROUPS_DOMAINGROUPS");

        builder.HasOne(d => d.Domains).WithMany(p => p.DomainInDomainGroups)
            .HasForeignKey(d => d.DomainId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_DOMAININDOMAINGROUPS_DOMAINS");
    }
}
