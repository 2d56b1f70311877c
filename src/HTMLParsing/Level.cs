namespace HTMLParsing
{
    /// <summary>
    /// Parse and the :has content put All in front of a query that does not already start with a
    /// level.
    /// </summary>
    public enum Level
    {
        /// <summary>
        /// מציאת כל הילדים של השורש
        /// </summary>
        Root = 0,
        /// <summary>
        /// מציאת כל הילדים הישירים
        /// </summary>
        Child = 1,
        /// <summary>
        ///מציאת כל הילדים של הילדים הישירים
        /// </summary>
        All = 2,
        /// <summary>
        /// מציאת כל הילדים הישירים של השורש
        /// </summary>
        In = 3,
    }
}
