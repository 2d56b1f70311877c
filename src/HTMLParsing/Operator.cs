namespace HTMLParsing
{
    /// <summary>
    /// תנאי וזיהוי משתנה
    /// </summary>
    public enum Operator
    {
        /// <summary>
        /// זהה לחלוטין
        /// </summary>
        Eq,
        /// <summary>
        /// תזהה ואולי מעבר למשתנה
        /// </summary>
        Center,
        /// <summary>
        /// אולי מאחר או זר
        /// </summary>
        Left,
        /// <summary>
        /// אולי מראש או בא
        /// </summary>
        Right,
    }
}
