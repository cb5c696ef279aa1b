/*
 * Maps mail templates to the MailTemplates table in the parameter schema. Each template needs a
 * template key, a title, a body and an internal description. The default sender is optional
 * non-Unicode text of up to 1000 characters.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{

    public class MailTemplatesRecordConfiguration : IEntityTypeConfiguration<MailTemplatesRecord>
    {
        public void Configure(EntityTypeBuilder<MailTemplatesRecord> builder)
        {
            builder.ToTable("MailTemplates", "parameter");

            builder.HasKey(e => e.MailTemplateId)
                .HasName("PK_MAILTEMPLATES");

            builder.Property(e => e.DefaultSender)
                .HasMaxLength(1000)
                .IsUnicode(false);

            builder.Property(e => e.InternalDescription)
                .IsRequired()
                .HasMaxLength(1000);

            // IsHtml has default SQL but no ValueGeneratedNever. EF therefore leaves it out of the
            // insert when it holds its CLR default, and the database stores 1 instead.
            builder.Property(e => e.IsHtml)
                .HasDefaultValueSql("((1))");

            builder.Property(e => e.TemplateKey)
                .IsRequired()
                .HasMaxLength(100)
                .IsUnicode(false);

            builder.Property(e => e.Title)
                .IsRequired()
                .HasMaxLength(1000);

            builder.Property(e => e.Body)
                .IsRequired();
        }
    }
}
