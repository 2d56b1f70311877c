using System.Collections.Generic;

namespace HTMLParsing
{
    /// <summary>
    /// מחלקה העושה פעולת חפש-הוצא
    /// </summary>
    public class QEasyNot : QEasy
    {
        /// <summary>
        /// The parser matches this with a leading ^ and reads the content up to the closing
        /// parenthesis.
        /// </summary>
        public const string Pattern = @":\s*not\s*\(";
        public QEasyNot(OQuery OCommand) : this()
        {
            this.OCommand = OCommand;
        }

        /// <summary>
        /// אופרנד אחרון
        /// </summary>
        private OQuery OCommand = new OQuery();

        public QEasyNot() { }

        /// <summary>
        /// מתודה להרצת החפש-הוצא
        /// </summary>
        /// <param name="html">עץ</param>
        public override HTMLTree Run(HTMLTree html)
        {
            // Starts from TagsRoot of the input and runs the inner query on that result. Each
            // match then removes the first entry equal to it under ==.
            HTMLTree TTags = TagsRoot(html); // כלל האיברים
            HTMLTree OListExtract = OQuery.Run(TTags, OCommand); // החרגת האיברים

            for (int i = 0; i < OListExtract.Count; i++)
                for (int j = 0; j < TTags.Count; j++)
                    if (TTags[j] == OListExtract[i])
                    {
                        TTags.Remove(TTags[j]); // הוצאה
                        break;
                    }
            return TTags;
        }
    }
}
