/*
 * Maps field definitions to a table in the metadata schema. The configuration sets column sizes
 * and database defaults and adds a unique index over name, metadata type, association definition
 * and delete time. It also links each field to its data type, category, weighting, metadata type
 * and association definition, and to the users who created, updated and deleted it.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations
{
    public class FieldsRecordConfiguration : IEntityTypeConfiguration<FieldsRecord>
    {
        public void Configure(EntityTypeBuilder<FieldsRecord> builder)
        {
            _ = builder.ToTable("Fields", "metadata");

            _ = builder.HasKey(e => e.FieldId)
            .HasName("PK_FIELDS");

            // HasFilter(null) drops the IS NOT NULL filter that the SQL Server provider otherwise
            // adds for nullable columns, so rows with nulls are indexed too. SQL Server treats
            // nulls as equal here, so two fields named X with the same type and definition and no
            // delete time collide, while one whose DeleteTime is set does not.
            _ = builder.HasIndex(e => new { e.InternalName, e.MetadataTypeId, e.AssociationDefinitionId, e.DeleteTime }, "IX_FIELDS_NAME_METADATATYPE_ASSOCIATIONDEFINITION_UNIQUE")
                .IsUnique()
                .HasFilter(null);

            _ = builder.Property(e => e.CreationTime)
                .HasPrecision(4)
                .HasDefaultValueSql("(getutcdate())");

            _ = builder.Property(e => e.UpdateTime)
                .HasPrecision(4);

            _ = builder.Property(e => e.DeleteTime)
                .HasPrecision(4);

            _ = builder.Property(e => e.InitialValue)
                .HasMaxLength(4000);

            _ = builder.Property(e => e.InternalDescription)
                .HasMaxLength(1000);

            _ = builder.Property(e => e.InternalName)
                .IsRequired()
                .HasMaxLength(500);

            // ValueGeneratedNever stops EF from leaving out false as an unset value. EF always
            // writes the property on insert, so the database default of 1 applies only to inserts
            // made outside EF.
            _ = builder.Property(e => e.IsVisible)
                .IsRequired()
                .ValueGeneratedNever()
                .HasDefaultValueSql("((1))");

            _ = builder.Property(e => e.ReferenceField)
                .HasMaxLength(4000);

            _ = builder.Property(e => e.UserDeletable)
                .IsRequired()
                .ValueGeneratedNever()
                .HasDefaultValueSql("((1))");

            _ = builder.HasOne(d => d.AssociationDefinitions)
                .WithMany(p => p.Fields)
                .HasForeignKey(d => d.AssociationDefinitionId)
                .HasConstraintName("FK_FIELDS_AssociationDefinitions");

            _ = builder.HasOne(d => d.Users)
                .WithMany(p => p.Fields)
                .HasForeignKey(d => d.CreationUserId)
                .HasConstraintName("FK_FIELDS_CREATIONUSER");

            _ = builder.HasOne(d => d.DataTypes)
                .WithMany(p => p.Fields)
                .HasForeignKey(d => d.DataTypeId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FIELDS_DATATYPES");

            // The creator, updater and deleter all reference users, each through its own
            // navigation and collection, so EF keeps the three keys apart.
            _ = builder.HasOne(d => d.UpdateUser)
                .WithMany(p => p.FieldsUpdated)
                .HasForeignKey(d => d.UpdateUserId)
                .HasConstraintName("FK_FIELDS_UPDATEUSER");

            _ = builder.HasOne(d => d.Users1)
                .WithMany(p => p.Fields1)
                .HasForeignKey(d => d.DeleteUserId)
                .HasConstraintName("FK_FIELDS_DELETEUSER");

            _ = builder.HasOne(d => d.FieldCategories)
                .WithMany(p => p.Fields)
                .HasForeignKey(d => d.FieldCategoryId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FIELDS_FIELDCATEGORIES");

            _ = builder.HasOne(d => d.MetadataTypes)
                .WithMany(p => p.Fields)
                .HasForeignKey(d => d.MetadataTypeId)
                .HasConstraintName("FK_FIELDS_METADATATYPES");

            _ = builder.HasOne(d => d.Weight)
                .WithMany(p => p.Fields)
                .HasForeignKey(d => d.WeightingId)
                .HasConstraintName("FK_FIELD_WEIGHTS");

            // Without ValueGeneratedNever, EF leaves a CLR default value out of the INSERT, and
            // the column default 0 fills it.
            _ = builder.Property(e => e.UsedToOrderInPortal)
                .IsRequired()
                .HasDefaultValueSql("((0))");
        }
    }
}
