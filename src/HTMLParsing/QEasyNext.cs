namespace HTMLParsing
{
    /// <summary>
    /// מחלקה העושה פעולת חפש-בא-אחר-כך
    /// </summary>
    public class QEasyNext : QEasy
    {
        /// <summary>
        /// The same text as the plus delimiter in OQuery.ParsePrivate, which adds a leading ^.
        /// </summary>
        public const string Pattern = @"\s*\+\s*";
        public QEasyNext(OQuery Operand1, OQuery Operand2) : this()
        {
            this.Operand1 = Operand1;
            this.Operand2 = Operand2;
        }


        /// <summary>
        /// אופרנד ראשון
        /// </summary>
        public OQuery Operand1 = new OQuery();
        /// <summary>
        /// אופרנד שני
        /// </summary>
        public OQuery Operand2 = new OQuery();

        public QEasyNext() { }

        /// <summary>
        /// מתודה להרצת החפש-בא-אחר-כך
        /// </summary>
        /// <param name="html">עץ</param>
        public override HTMLTree Run(HTMLTree html)
        {
            HTMLTree return_tt = new HTMLTree(); // עץ ריק
            HTMLTree TTags = OQuery.Run(html, Operand1); // עץ האיברים

            // Keeps each Operand1 match whose Next is non-null and gives at least one result for
            // Operand2. The kept element, not its Next, goes into the result.
            for (int i = 0; i < TTags.Count; i++)
                if (TTags[i].Next != null && OQuery.Run(TTags[i].Next, Operand2).Count != 0)
                    return_tt.Add(TTags[i]); // מוסיפים לעץ הריק את כל האיברים שגילינו אותם
            return return_tt;
        }
    }
}
