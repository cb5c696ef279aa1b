/*
 * Lists three outcomes for an entity: created, updated, or already existing.
 */
namespace CalreVik.DAL.Migrations.Seeding.Shared.Enum;

public enum EntitiesOperationEnum
{
    Creation,
    Update,
    AlreadyExisting
}
