/*
 * View-derived element type with no members of its own.
 */
namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases;

public class TasksElement : ViewElement
{
}
