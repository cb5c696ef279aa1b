/*
 * Names the two logical operators, and OR is an alias equal to Or.
 */
namespace CalreVik.Framework.Maths
{
    public enum LogicOperatorEnum
    {
        And,
        Or,
        OR = Or
    }
}
