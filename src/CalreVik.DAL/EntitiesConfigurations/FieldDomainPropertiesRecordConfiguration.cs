/*
 * Maps per-domain field properties to metadata.FieldDomainProperties, where each row joins a
 * field, a domain and a value list.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class FieldDomainPropertiesRecordConfiguration : IEntityTypeConfiguration<FieldDomainPropertiesRecord>
    {
        public void Configure(EntityTypeBuilder<FieldDomainPropertiesRecord> builder)
        {
            builder.ToTable("FieldDomainProperties", "metadata");

            builder.HasKey(e => e.FieldDomainPropertyId).HasName("PK_FIELDDOMAINPROPERTIES");

            // Only one row may exist for each combination of field, domain and value list, so a
            // duplicate triple fails at the database.
            builder.HasIndex(e => new { e.FieldId, e.DomainId, e.ValueListId }, "IX_FIELDDOMAINPROPERTIES_FIELD_DOMAIN_VALUELIST_UNIQUE")
                .IsUnique();

            builder.HasOne(d => d.Domains).WithMany(p => p.FieldDomainProperties)
                .HasForeignKey(d => d.DomainId)
                .HasConstraintName("FK_FIELDDOMAINPROPERTIES_DOMAINS");

            // Only the field link uses ClientSetNull; the domain and value list links take EF's
            // default delete behaviour for their foreign keys.
            builder.HasOne(d => d.Fields).WithMany(p => p.FieldDomainProperties)
                .HasForeignKey(d => d.FieldId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FIELDDOMAINPROPERTIES_FIELDS");

            builder.HasOne(d => d.ValueLists).WithMany(p => p.FieldDomainProperties)
                .HasForeignKey(d => d.ValueListId)
                .HasConstraintName("FK_FIELDDOMAINPROPERTIES_VALUELISTS");
        }

    }
}
