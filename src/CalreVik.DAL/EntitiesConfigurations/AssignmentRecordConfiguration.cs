/*
 * Maps task assignments to the Task.Assignment table. It sets a UTC creation default and a
 * deletion time with no default. Each assignment links to a task and to a role, and to users in
 * three roles: creator, deleter and assignee. Each user role uses its own foreign key and
 * collection on the user side.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CalreVik.DAL.EntitiesConfigurations;

public class AssignmentRecordConfiguration : IEntityTypeConfiguration<AssignmentRecord>
{
    public void Configure(EntityTypeBuilder<AssignmentRecord> builder)
    {
        builder.ToTable("Assignment", "Task");

        builder.HasKey(e => e.AssignmentId).HasName("PK_Assignment");

        builder.Property(e => e.CreationTime)
            .HasPrecision(4)
            .HasDefaultValueSql("(getutcdate())");

        // DeleteTime gets no database default, so the database never fills it. Only a value
        // written by the application appears there.
        builder.Property(e => e.DeleteTime)
            .HasPrecision(4);

        // Users1 with Assignment1 pairs the creator through CreationUserId. The numbered names are
        // what keep this relationship apart from the other two to Users.
        builder.HasOne(d => d.Users1).WithMany(p => p.Assignment1)
            .HasForeignKey(d => d.CreationUserId)
            .HasConstraintName("FK_ASSIGNMENT_USERSCREATION");

        // Users2 with Assignment2 pairs the deleting user through DeleteUserId.
        builder.HasOne(d => d.Users2).WithMany(p => p.Assignment2)
            .HasForeignKey(d => d.DeleteUserId)
            .HasConstraintName("FK_ASSIGNMENT_USERSDELETE");

        builder.HasOne(d => d.Roles).WithMany(p => p.Assignment)
            .HasForeignKey(d => d.RoleId)
            .HasConstraintName("FK_ASSIGNMENT_ROLES");

        // Only the task relationship sets ClientSetNull explicitly. The four relationships without
        // OnDelete use EF's default, which depends on whether each foreign key property is
        // nullable.
        builder.HasOne(d => d.Tasks).WithMany(p => p.Assignment)
            .HasForeignKey(d => d.TaskId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ASSIGNMENT_TASKS");

        // The plain Users and Assignment navigations are the assignee, keyed by UserId.
        builder.HasOne(d => d.Users).WithMany(p => p.Assignment)
            .HasForeignKey(d => d.UserId)
            .HasConstraintName("FK_ASSIGNMENT_USERS");
    }
}
