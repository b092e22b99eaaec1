/*
 * Lists join kinds: none, inner, three outer forms and JalvoNix.
 */
namespace PellaRa.DataLayer
{
    public enum JoinType
    {
        None,
        Inner,
        LeftOuter,
        RightOuter,
        FullOuter,
        JalvoNix
    }
}
