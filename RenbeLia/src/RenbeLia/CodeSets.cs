/*
 * Names used for procedure code sets where the view/edit form compares a procedure's code set:
 * UNK is the "no procedure" code set, Constants.CodeSet.NONE.
 */
namespace RenbeLia
{
    public static class CodeSets
    {
        public const Constants.CodeSet UNK = Constants.CodeSet.NONE;
    }
}
