using System;

namespace HTMLParsing
{
    /// <summary>
    /// מחלקה העושה פעולת החפש-זווג
    /// </summary>
    public class QEasyGroup : QEasy
    {
        /// <summary>
        /// The same text as the comma delimiter in OQuery.ParsePrivate, which adds a leading ^.
        /// </summary>
        public const string Pattern = @"\s*\,\s*";
        public QEasyGroup(OQuery Operand1, OQuery Operand2)
            : this()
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
        public QEasyGroup() { }

        /// <summary>
        /// מתודה להרצת החפש-זווג
        /// </summary>
        /// <param name="html">עץ</param>
        public override HTMLTree Run(HTMLTree html)
        {
            // Both operands run on the same input tree. The combined result is passed through
            // DelRepeat and then sorted.
            HTMLTree Operand1RES = OQuery.Run(html, Operand1);
            HTMLTree Operand2RES = OQuery.Run(html, Operand2);
            Operand1RES.Add(Operand2RES);
            Operand1RES = DelRepeat(Operand1RES);
            Operand1RES.Sort();
            return Operand1RES;
        }
    }
}
