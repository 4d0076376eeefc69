/*
 * Three expression operator values: Auto, And and Or.
 */
namespace TELTETEC.API
{
    public enum ExpressionOperator
    {
        Auto,
        And,
        Or
    }
}
