/*
 * Maps saved grid options to the UserGridOptions table in the parameter schema. Each row holds a
 * required Parameters value and links to a user, a metadata type, a domain and a language.
 */
using CalreVik.DAL.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace CalreVik.DAL.EntitiesConfigurations
{
    public class UserGridOptionsRecordConfiguration : IEntityTypeConfiguration<UserGridOptionsRecord>
    {
        public void Configure(EntityTypeBuilder<UserGridOptionsRecord> builder)
        {
            builder.ToTable("UserGridOptions", "parameter");

            builder.HasKey(e => e.UserGridOptionId)
                .HasName("PK_USERGRIDOPTION");

            // Parameters is required but has no maximum length set, so the column size follows the
            // provider's default for the property type.
            builder.Property(e => e.Parameters)
                .IsRequired();

            // All four links use ClientSetNull, so deleting a referenced user, metadata type,
            // domain or language does not cascade in the database to these rows.
            builder.HasOne(d => d.MetadataTypes)
                .WithMany(p => p.UserGridOptions)
                .HasForeignKey(d => d.MetadataTypeId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_USERGRIDOPTIONS_METADATATYPES");

            builder.HasOne(d => d.Users)
                .WithMany(p => p.UserGridOptions)
                .HasForeignKey(d => d.UserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_USERGRIDOPTIONS_USERS");

            builder.HasOne(d => d.Domain)
                .WithMany(p => p.UserGridOptions)
                .HasForeignKey(d => d.DomainId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_USERGRIDOPTION_DOMAIN");

            builder.HasOne(d => d.Language)
                .WithMany(p => p.UserGridOptions)
                .HasForeignKey(d => d.LanguageId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_USERGRIDOPTION_LANGUAGE");
        }
    }
}
