/*
 * Maps the rows that pair menus with schedule technologies onto parameter.ScheduleTechnologyMenus.
 * The table sits in the parameter schema, while one of the tables it points to,
 * ScheduleTechnologies, is in scheduler.
 */
namespace CalreVik.DAL.EntitiesConfigurations
{
    #region Using Directives

    using CalreVik.DAL.Model;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    #endregion

    public class ScheduleTechnologyMenusRecordConfiguration: IEntityTypeConfiguration<ScheduleTechnologyMenusRecord>
    {
        public void Configure(EntityTypeBuilder<ScheduleTechnologyMenusRecord> builder)
        {
	        builder.ToTable("ScheduleTechnologyMenus","parameter");

	        builder.HasKey(e => e.ScheduleTechnologyMenuId)
		        .HasName("PK_SCHEDULE_TECHNOLOGY_MENUS");

	        // Both foreign keys use ClientSetNull. Deleting a menu or a technology therefore does
	        // not cascade to these rows in the database, and EF only nulls the key on rows it is
	        // tracking.
	        builder.HasOne(d => d.Menus)
		        .WithMany(p => p.ScheduleTechnologyMenus)
		        .HasForeignKey(d => d.MenuId)
		        .OnDelete(DeleteBehavior.ClientSetNull)
		        .HasConstraintName("FK_SCHEDULETECHNOLOGYMENUS_MENU");

	        builder.HasOne(d => d.ScheduleTechnologies)
		        .WithMany(p => p.ScheduleTechnologyMenus)
		        .HasForeignKey(d => d.ScheduleTechnologyId)
		        .OnDelete(DeleteBehavior.ClientSetNull)
		        .HasConstraintName("FK_SCHEDULETECHNOLOGYMENUS_SCHEDULETECHNOLOGIES");
        }
    }
}
