namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// A type of zooming to perform.
    /// </summary>
    public enum ZoomType
    {
        /// <summary>
        /// The numbers are fixed explicitly, so reordering the members keeps their values.
        /// </summary>
        ZoomIn = 0,

        ZoomOut = 1,

        ZoomExclude = 2,
    }
}
