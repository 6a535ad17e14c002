/*
 * Declares an enum with no members, so only its default zero exists.
 */
namespace QualaLor
{
    public enum EnumEstimadoresDistribuicoes
    {
    }
}
