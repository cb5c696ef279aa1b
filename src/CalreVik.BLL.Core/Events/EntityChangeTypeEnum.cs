/*
 * Kinds of entity change; Create is implicitly 0, so default(EntityChangeTypeEnum) reads as
 * Create.
 */
namespace CalreVik.BLL.Core.Events;

public enum EntityChangeTypeEnum
{
    Create,
    Update,
    Delete,
    LogicalDelete
}
