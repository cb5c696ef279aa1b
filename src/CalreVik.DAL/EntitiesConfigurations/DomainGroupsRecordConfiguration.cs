/*
 * Maps the domain group record to parameter.DomainGroups, keyed by DomainGroupId, with a required
 * InternalName of up to 500 characters and an optional description of up to 1000; InternalName is
 * not declared unique here.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class DomainGroupsRecordConfiguration : IEntityTypeConfiguration<DomainGroupsRecord>
{
    public void Configure(EntityTypeBuilder<DomainGroupsRecord> builder)
    {
        builder.ToTable("DomainGroups", "parameter");

        builder.HasKey(e => e.DomainGroupId).HasName("PK_DOMAINGROUPS");

        builder.Property(e => e.InternalDescription).HasMaxLength(1000);
        builder.Property(e => e.InternalName).IsRequired().HasMaxLength(500);
    }
}
