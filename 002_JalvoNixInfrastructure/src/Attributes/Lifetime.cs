namespace JalvoNix.Attributes
{
    /// <summary>
    /// How long one instance of a function unit lives.
    /// </summary>
    public enum Lifetime
    {
        Application,
        Session,
        PerInfoscape,
    }
}
