using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace HTMLParsing
{
    /// <summary>
    /// מחלקת פקודות
    /// </summary>
    public class OQuery : IList
    {
        /// <summary>
        /// רשימת הפקודות שלנו
        /// </summary>
        private ArrayList List;

        /// <summary>
        /// מתודה להרצת הפקודות
        /// </summary>
        /// <param name="html">קוד-לועזי</param>
        public HTMLTree Run(string html)
        {
            return Run(HTMLTree.Parse(html), this);
        }
        /// <summary>
        /// מתודה להרצת הפקודות
        /// </summary>
        /// <param name="html">עץ-לועזי</param>
        public HTMLTree Run(HTMLTree html)
        {
            return Run(html, this);
        }
        /// <summary>
        /// מתודה להרצת הפקודות
        /// </summary>
        /// <param name="html">איבר</param>
        public HTMLTree Run(HTMLKnot html)
        {
            // A single element is turned into a tree so the same pipeline applies.
            return Run(html.ToHTMLTree(), this);
        }

        /// <summary>
        /// מתודה המריצה פקודות
        /// </summary>
        /// <param name="html">קוד-לועזי</param>
        /// <param name="query">פקודות</param>
        public static HTMLTree Run(string html, string query)
        {
            // Parse throws FormatException on bad query text, and its result already starts with
            // the default level.
            return Parse(query).Run(HTMLTree.Parse(html));
        }
        /// <summary>
        /// מתודה המריצה פקודות
        /// </summary>
        /// <param name="html">עץ לועזי</param>
        /// <param name="query">פקודות</param>
        public static HTMLTree Run(HTMLTree html, string query)
        {
            return Parse(query).Run(html);
        }
        /// <summary>
        /// מתודה המריצה פקודות
        /// </summary>
        /// <param name="html">קוד-לועזי</param>
        /// <param name="query">פקודות</param>
        public static HTMLTree Run(string html, QEasy query)
        {
            return query.Run(HTMLTree.Parse(html));
        }
        /// <summary>
        /// מתודה המריצה פקודות
        /// </summary>
        /// <param name="html">קוד-לועזי</param>
        /// <param name="query">פקודות</param>
        public static HTMLTree Run(string html, OQuery query)
        {
            return query.Run(HTMLTree.Parse(html));
        }
        /// <summary>
        /// מתודה המריצה פקודות
        /// </summary>
        /// <param name="html">עץ-לועזי</param>
        /// <param name="query">פקודות</param>
        public static HTMLTree Run(HTMLTree html, OQuery query)
        {
            // Every run starts from QEasy.TagsRoot of the input, and each command then takes the
            // previous command's result. A null or empty query returns that starting tree.
            HTMLTree TTags = QEasy.TagsRoot(html);
            if (query != null)
                for (int i = 0; i < query.Count; i++) TTags = query[i].Run(TTags);
            return TTags;
        }
        /// <summary>
        /// מתודה המריצה פקודות
        /// </summary>
        /// <param name="html">איבר</param>
        /// <param name="OCommand">פקודות</param>
        public static HTMLTree Run(HTMLKnot html, OQuery OCommand)
        {
            return Run(html.ToHTMLTree(), OCommand);
        }
        /// <summary>
        /// מתודה המריצה פקודה אחת
        /// </summary>
        /// <param name="html">עץ-לועזי</param>
        /// <param name="query">פקודה</param>
        public static HTMLTree Run(HTMLTree html, QEasy query)
        {
            return query.Run(html);
        }
        /// <summary>
        /// מתודה המריצה פקודה אחת
        /// </summary>
        /// <param name="html">איבר</param>
        /// <param name="query">פקודה</param>
        public static HTMLTree Run(HTMLKnot html, QEasy query)
        {
            return query.Run(html.ToHTMLTree());
        }

        /// <summary>
        /// מתודה המוסיפה פקודת רמה בראש הפקודות אם אין שם פקודת רמה
        /// </summary>
        /// <param name="Commands">פקודות</param>
        /// <param name="level">רמה</param>
        public static void InsertDefaultLevel(OQuery Commands, Level level)
        {
            // An empty list gets no level, so an empty query stays empty.
            if (Commands.Count == 0) return;
            QEasy query = Commands[0];
            // These are exact type tests. Bracket and binary commands get the default pushed into
            // their operands instead of a prefix, so each side starts with its own level. A list
            // already starting with QEasyLevel is left alone, and a subclass of these types counts
            // as a plain command.
            if (query.GetType() == typeof(QEasyBracket))
                InsertDefaultLevel(((QEasyBracket)query).OCommand, level);
            else
                if (query.GetType() == typeof(QEasyGroup))
                {
                    InsertDefaultLevel(((QEasyGroup)query).Operand1, level);
                    InsertDefaultLevel(((QEasyGroup)query).Operand2, level);
                }
                else
                    if (query.GetType() == typeof(QEasyNext))
                    {
                        InsertDefaultLevel(((QEasyNext)query).Operand1, level);
                        InsertDefaultLevel(((QEasyNext)query).Operand2, level);
                    }
                    else
                        if (query.GetType() == typeof(QEasyPrev))
                        {
                            InsertDefaultLevel(((QEasyPrev)query).Operand1, level);
                            InsertDefaultLevel(((QEasyPrev)query).Operand2, level);
                        }
                        else
                            if (query.GetType() != typeof(QEasyLevel))
                                Commands.Insert(0, new QEasyLevel(level));
        }
        /// <summary>
        /// מתודה הממירה מטקסט לפקודות
        /// </summary>
        /// <param name="Expression">מחרוזת</param>
        /// <param name="List">רשימה להוספה</param>
        private static bool ParsePrivate(string Expression, ref ArrayList List)
        {
            // Every pattern is anchored with ^, so each match consumes from the front of the
            // remaining text.
            Expression = Expression.Trim(); // הטקסט
            ArrayList TempList = new ArrayList(); // רשימת פקודות
            // Patterns are tried in list order on every pass. After a match the loop goes on with
            // the next pattern against the shortened text, so one pass can consume several tokens.
            // The & pattern comes before the level pattern so that spaces around & are swallowed
            // instead of becoming a level. A bare run of whitespace otherwise parses as a level.
            StringCollection Delimiters = new StringCollection(); // מערך הביטויים הרגולריים שבהם הקומפיילר צריך לחפש
            Delimiters.Add(@"^\s*&\s*");
            Delimiters.Add(@"^(?:\s*\*\s*|\s*>\s*|\s*\^\s*|\s+)");
            Delimiters.Add(@"^[a-z_]+[a-z0-9]*");
            Delimiters.Add(@"^\.([a-z_0-9]+)");
            Delimiters.Add(@"^#([a-z_0-9]+)");
            // This is the attribute test: a name, then =, ^=, $= or *=, then a value. The value is
            // either unquoted without spaces, ] or quotes, or single- or double-quoted, as in
            // [type="text"].
            Delimiters.Add(@"^\[\s*([a-z_]+[a-z0-9_\-]*[a-z0-9_]|[a-z_]+[a-z0-9_]*)\s*([\^\$\*]?=)\s*((?:[^ \]""']+|""[^""]*""|'[^']*'))\s*\]");
            Delimiters.Add(@"^(:\s*parent|:\s*first|:\s*last)");
            // Takes one or two signed integers separated by a comma, colon, semicolon or
            // whitespace, as in :eq(2) or :range(1, 3).
            Delimiters.Add(@"^:\s*(?:eq|equal|equals|range|ranges)\s*\(\s*([\-\+]?[0-9]+)(?:\s*[\,\:\;\s]\s*([\-\+]?[0-9]+))?\s*\)");
            Delimiters.Add(@"^:\s*(?:gt|great|greater|greatert|greaterthen)\s*\(\s*([\-\+]?[0-9]+)\s*\)");
            Delimiters.Add(@"^:\s*(?:lt|low|lower|lowert|lowerthen)\s*\(\s*([\-\+]?[0-9]+)\s*\)");
            Delimiters.Add(@"^:\s*has\s*\(");
            Delimiters.Add(@"^:\s*not\s*\(");
            Delimiters.Add(@"^\(");
            Delimiters.Add(@"^\s*\,\s*"); // group
            Delimiters.Add(@"^\s*\+\s*"); // next
            Delimiters.Add(@"^\s*\-\s*"); // prev

            while (Expression != "")
            {
                string OExpression = Expression;
                for (int k = 0; k < Delimiters.Count; k++)
                {
                    string delimiter = Delimiters[k];
                    string p = Regex.Match(Expression, delimiter, RegexOptions.IgnoreCase).Value; // מוצאים את התחביר המתאים לביטוי ברקסגולרי
                    if (p != "")
                    {
                        // The match is removed before the switch, so the has, not and bracket
                        // cases see only the text after the opening parenthesis.
                        Expression = Expression.Remove(0, p.Length);
                        // The switch compares the pattern text itself. Editing a delimiter means
                        // giving its case label the identical string; otherwise the match falls to
                        // default and its text is dropped without producing any command.
                        switch (delimiter)
                        {
                            case @"^\s*&\s*": // &
                                break;
                            case @"^(?:\s*\*\s*|\s*>\s*|\s*\^\s*|\s+)": // level
                                TempList.Add(QEasyLevel.Parse(p));
                                break;
                            case @"^[a-z_]+[a-z0-9]*": // tag
                                TempList.Add(QEasyTag.Parse(p));
                                break;
                            case @"^\.([a-z_0-9]+)": // class
                                TempList.Add(QEasyClass.Parse(p));
                                break;
                            case @"^#([a-z_0-9]+)": // id
                                TempList.Add(QEasyId.Parse(p));
                                break;
                            case @"^\[\s*([a-z_]+[a-z0-9_\-]*[a-z0-9_]|[a-z_]+[a-z0-9_]*)\s*([\^\$\*]?=)\s*((?:[^ \]""']+|""[^""]*""|'[^']*'))\s*\]": // param
                                TempList.Add(QEasyParam.Parse(p));
                                break;
                            case @"^(:\s*parent|:\s*first|:\s*last)": // suffix
                                TempList.Add(QEasySuffix.Parse(p));
                                break;
                            case @"^:\s*(?:eq|equal|equals|range|ranges)\s*\(\s*([\-\+]?[0-9]+)(?:\s*[\,\:\;\s]\s*([\-\+]?[0-9]+))?\s*\)": // eq
                                TempList.Add(QEasyEqual.Parse(p));
                                break;
                            case @"^:\s*(?:gt|great|greater|greatert|greaterthen)\s*\(\s*([\-\+]?[0-9]+)\s*\)": // gt
                                TempList.Add(QEasyGreater.Parse(p));
                                break;
                            case @"^:\s*(?:lt|low|lower|lowert|lowerthen)\s*\(\s*([\-\+]?[0-9]+)\s*\)": // lt
                                TempList.Add(QEasyLower.Parse(p));
                                break;
                            case @"^:\s*has\s*\(": // has
                                ArrayList AHas = new ArrayList();
                                // ParseFunction returns how many characters the inner commands
                                // plus the closing ")" take. It returns 0 when no closing
                                // parenthesis leaves valid content, and that fails the whole
                                // parse.
                                int lenHas = ParseFunction(Expression, ref AHas); // גודל המחרוזת
                                if (lenHas > 0)
                                {
                                    OQuery OHas = new OQuery(); // OQuery of Has
                                    OHas.LoadFrom(AHas); // שליחת הפקודות
                                    // Only :has content gets a default All level here. The :not
                                    // and plain bracket contents keep their inner commands as
                                    // written.
                                    InsertDefaultLevel(OHas, Level.All);
                                    TempList.Add(new QEasyHas(OHas)); // יוצרים המסנן ומוסיפים אותו לטור
                                    Expression = Expression.Remove(0, lenHas); // הסרת המחרוזת
                                }
                                else
                                    return false; // מחזירים שקר
                                break;
                            case @"^:\s*not\s*\(": // not
                                ArrayList ANot = new ArrayList();
                                int lenNot = ParseFunction(Expression, ref ANot); // גודל המחרוזת
                                if (lenNot > 0)
                                {
                                    OQuery ONot = new OQuery(); // OQuery of Not
                                    ONot.LoadFrom(ANot); // שליחת הפקודות
                                    TempList.Add(new QEasyNot(ONot)); // יוצרים המסנן ומוסיפים אותו לטור
                                    Expression = Expression.Remove(0, lenNot); // הסרת המחרוזת
                                }
                                else
                                    return false; // מחזירים שקר
                                break;
                            case @"^\(": // ()
                                ArrayList ABracket = new ArrayList();
                                int lenBracket = ParseFunction(Expression, ref ABracket); // גודל המחרוזת
                                if (lenBracket > 0)
                                {
                                    OQuery OBracket = new OQuery(); // OQuery of ()
                                    OBracket.LoadFrom(ABracket); // שליחת הפקודות
                                    TempList.Add(new QEasyBracket(OBracket)); // יוצרים המסנן ומוסיפים אותו לטור
                                    Expression = Expression.Remove(0, lenBracket); // הסרת המחרוזת
                                }
                                else
                                    return false; // מחזירים שקר
                                break;
                            // Everything right of the comma is parsed recursively, and everything
                            // collected so far becomes the left operand. Comma, + and - therefore
                            // share one precedence and group to the right: a + b, c becomes
                            // next(a, group(b, c)).
                            case @"^\s*\,\s*": // group
                                ArrayList AGroup = new ArrayList();
                                if (ParsePrivate(Expression, ref AGroup))
                                {
                                    // An empty side, as in ", a" or "a,", makes the whole parse
                                    // fail.
                                    if (TempList.Count < 1 || AGroup.Count < 1) return false; // פקודות חסרות
                                    OQuery OTempList = new OQuery(); // OQuery of TempList
                                    OTempList.LoadFrom(TempList); // שליחת הפקודות הראשונות
                                    OQuery OGroup = new OQuery(); // OQuery of Group
                                    OGroup.LoadFrom(AGroup); // שליחת הפקודות השניות
                                    QEasyGroup groupT = new QEasyGroup(OTempList, OGroup); // יוצרים המסנן
                                    // This clears the caller's list object in place before storing
                                    // the single combined command, while the plain path at the end
                                    // replaces the reference instead.
                                    List.Clear();
                                    List.Add(groupT);
                                    return true; // מחזירים אמת
                                }
                                return false; // מחזירים שקר
                            case @"^\s*\+\s*": // next
                                ArrayList ANext = new ArrayList();
                                if (ParsePrivate(Expression, ref ANext))
                                {
                                    if (TempList.Count < 1 || ANext.Count < 1) return false; // פקודות חסרות
                                    OQuery OTempList2 = new OQuery(); // OQuery of TempList
                                    OTempList2.LoadFrom(TempList); // שליחת הפקודות הראשונות
                                    OQuery ONext = new OQuery(); // OQuery of Next
                                    ONext.LoadFrom(ANext); // שליחת הפקודות השניות
                                    QEasyNext nextT = new QEasyNext(OTempList2, ONext); // יוצרים המסנן
                                    List.Clear();
                                    List.Add(nextT);
                                    return true; // מחזירים אמת
                                }
                                return false; // מחזירים שקר
                            case @"^\s*\-\s*": // prev
                                ArrayList APrev = new ArrayList();
                                if (ParsePrivate(Expression, ref APrev))
                                {
                                    if (TempList.Count < 1 || APrev.Count < 1) return false; // פקודות חסרות
                                    OQuery OTempList3 = new OQuery(); // OQuery of TempList
                                    OTempList3.LoadFrom(TempList); // שליחת הפקודות הראשונות
                                    OQuery OPrev = new OQuery(); // OQuery of Prev
                                    OPrev.LoadFrom(APrev); // שליחת הפקודות השניות
                                    QEasyPrev prevT = new QEasyPrev(OTempList3, OPrev); // יוצרים המסנן
                                    List.Clear();
                                    List.Add(prevT);
                                    return true; // מחזירים אמת
                                }
                                return false; // מחזירים שקר
                            default:
                                break;
                        }
                    }
                }
                // A full pass that consumed nothing means no pattern fits the front of the text,
                // so the syntax is rejected. This is also what ends the loop on bad input.
                if (OExpression == Expression) return false; // אם הטקסט לא השתנה אז יש סינטקס שגוי בביטוי הנתון
            }

            // On success the caller's list is replaced, not appended to. Every failure path
            // returns before touching it.
            List = TempList; // העברת הנתונים
            return true; // הצלחה
        }
        /// <summary>
        /// מתודה המחזירה את כמות התווים שמהם נוצרות הפקודות שבתוך הסוגריים
        /// </summary>
        private static int ParseFunction(string Expression, ref ArrayList List)
        {
            // The candidate grows to each successive ")" until the text before it parses, which
            // lets nested parentheses through. For ":not(a))" the first try ":not(a" fails, the
            // second try ":not(a)" succeeds, and 8 is returned, covering the outer ")".
            string total = ""; // מחרוזת כוללת
            int len;
            while (true)
            {
                // The length check avoids IndexOf throwing on an empty string. Starting at 1 skips
                // the ")" left at the front after a failed try, and it also makes empty "()" fail.
                int lenEx = Expression.Length > 0 ? Expression.IndexOf(")", 1) : -1; // גודל המחרוזת
                if (lenEx > 0)
                {
                    total += Expression.Substring(0, lenEx); // הוספת המחרוזת
                    if (ParsePrivate(total, ref List))
                    {
                        len = total.Length + 1; // הצלחה
                        break;
                    }
                    // Only the tried part is dropped, so the ")" just tried stays at index 0 and
                    // is appended on the next round.
                    Expression = Expression.Remove(0, lenEx); // מחיקת המחרוזת
                }
                else
                {
                    len = 0; // מחזירים שקר
                    break;
                }
            }
            return len;
        }

        /// <summary>
        /// מתודה הקובעת האם המחרוזת היא תחביר תקין של פקודות
        /// </summary>
        /// <param name="query">מחרוזת</param>
        public static bool Valid(string query)
        {
            // Parses without adding the default level and discards the result.
            ArrayList TempList = new ArrayList();
            return ParsePrivate(query, ref TempList);
        }
        /// <summary>
        /// מתודה הממירה מחרוזת למחלקת פקודות
        /// </summary>
        /// <param name="query">מחרוזת</param>
        public static OQuery Parse(string query)
        {
            OQuery oq = new OQuery(); // יוצרים מחלקת פקודות
            ArrayList TempList = new ArrayList(); // יוצרים מערך פקודות
            // Bad syntax throws FormatException here, whereas Valid and LoadFrom(string) return
            // false.
            if (!ParsePrivate(query, ref TempList)) // מהמרים מתחביר למחלקות
                throw new FormatException(); // תחביר שגוי
            oq.LoadFrom(TempList); // מעבירים אותו למחלקת הפקודות
            // Only Parse adds the default All level; LoadFrom(string) leaves the list without it.
            InsertDefaultLevel(oq, Level.All);
            return oq;
        }

        /// <summary>
        /// מתודה המוסיפה ערכים למחלקת הפקודות
        /// </summary>
        /// <param name="query">מחרוזת</param>
        public bool LoadFrom(string query)
        {
            // On success this replaces the current commands rather than adding to them. On bad
            // syntax it returns false and keeps them.
            return ParsePrivate(query, ref List);
        }
        /// <summary>
        /// מתודה המוסיפה ערכים למחלקת הפקודות
        /// </summary>
        /// <param name="List">מערך</param>
        public void LoadFrom(ArrayList List)
        {
            // Keeps the given list object itself, so later changes to it show here. Its items are
            // not type-checked, and the indexer's cast fails on a non-QEasy item.
            this.List = List;
        }
        /// <summary>
        /// בנאי
        /// </summary>
        public OQuery()
        {
            List = new ArrayList();
        }
        /// <summary>
        /// מתודה המוסיפה פקודה
        /// </summary>
        /// <param name="value">ערך</param>
        public int Add(QEasy value)
        {
            // Nulls are rejected here, while the lookups answer false or -1 for null.
            if (value == null)
                throw new ArgumentNullException();
            return List.Add(value);
        }
        /// <summary>
        /// מתודה הקובעת ערך לתא
        /// </summary>
        /// <param name="index">תא</param>
        /// <param name="value">ערך</param>
        public void Insert(int index, QEasy value)
        {
            if (value == null)
                throw new ArgumentNullException();
            List.Insert(index, value);
        }
        /// <summary>
        /// מתודה המוחקת פקודה
        /// </summary>
        /// <param name="value">ערך</param>
        public void Remove(QEasy value)
        {
            if (value == null)
                throw new ArgumentNullException();
            List.Remove(value);
        }
        /// <summary>
        /// מתודה המוחקת פקודה
        /// </summary>
        /// <param name="index">תא</param>
        public void RemoveAt(int index)
        {
            List.RemoveAt(index);
        }
        /// <summary>
        /// מתודה הבודקת האם פקודות נמצאות בתוך המשתנה
        /// </summary>
        /// <param name="value">ערך</param>
        public bool Contains(QEasy value)
        {
            // Null gets an answer instead of an exception, unlike Add, Insert and Remove.
            if (value == null)
                return false;
            return List.Contains(value);
        }
        /// <summary>
        /// מתודה המנקה את תוכן הפקודות
        /// </summary>
        public void Clear()
        {
            List.Clear();
        }
        /// <summary>
        /// מתודה המחזירה את התא של הפקודה
        /// </summary>
        /// <param name="value">ערך</param>
        public int IndexOf(QEasy value)
        {
            if (value == null)
                return -1;
            return List.IndexOf(value);
        }
        /// <summary>
        /// מתודה להחזרה או הצגת המשתנה
        /// </summary>
        /// <param name="index">תא</param>
        public QEasy this[int index]
        {
            get { return (QEasy)List[index]; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                List[index] = value;
            }
        }
        /// <summary>
        /// מתודה הבודקת האם מסונכרן
        /// </summary>
        public bool IsSynchronized
        {
            get { return List.IsSynchronized; }
        }
        /// <summary>
        /// מתודה המחזירה את כמות האיברים במשתנה
        /// </summary>
        public int Count
        {
            get { return List.Count; }
        }
        /// <summary>
        /// מתודה המעתיקה את הפקודות למשתנה אחר
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            List.CopyTo(array, index);
        }
        /// <summary>
        /// מתודה המאפשרת ליישם סנכרון
        /// </summary>
        public object SyncRoot
        {
            get { return List.SyncRoot; }
        }
        /// <summary>
        /// מתודה המחזירה את הפקודות
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }

        /// <summary>
        /// מתודה הבודקת האם המשתנה הוא רק מקריאה
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }
        /// <summary>
        /// מתודה להחזרה או הצגת המשתנה
        /// </summary>
        /// <param name="index">תא</param>
        object IList.this[int index]
        {
            get { return this[index]; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                if (!(value is QEasy))
                    throw new ArgumentException();
                this[index] = (QEasy)value;
            }
        }
        /// <summary>
        /// מתודה הקובעת ערך לתא
        /// </summary>
        /// <param name="index">תא</param>
        /// <param name="value">ערך</param>
        void IList.Insert(int index, object value)
        {
            if (value == null)
                throw new ArgumentNullException();
            if (!(value is QEasy))
                throw new ArgumentException();
            Insert(index, (QEasy)value);
        }
        /// <summary>
        /// מתודה המוחקת פקודה
        /// </summary>
        /// <param name="value">ערך</param>
        void IList.Remove(object value)
        {
            if (value == null)
                throw new ArgumentNullException();
            if (!(value is QEasy))
                throw new ArgumentException();
            Remove((QEasy)value);
        }
        /// <summary>
        /// מתודה הבודקת האם פקודות נמצאות בתוך המשתנה
        /// </summary>
        /// <param name="value">ערך</param>
        bool IList.Contains(object value)
        {
            if (value == null)
                return false;
            // A non-QEasy value throws here rather than answering false.
            if (!(value is QEasy))
                throw new ArgumentException();
            return Contains((QEasy)value);
        }
        /// <summary>
        /// מתודה המחזירה את התא של הפקודה
        /// </summary>
        /// <param name="value">ערך</param>
        int IList.IndexOf(object value)
        {
            if (value == null)
                return -1;
            if (!(value is QEasy))
                throw new ArgumentException();
            return IndexOf((QEasy)value);
        }
        /// <summary>
        /// מתודה המוסיפה פקודה
        /// </summary>
        /// <param name="value">ערך</param>
        int IList.Add(object value)
        {
            // A null value fails the type test, so it raises ArgumentException rather than
            // ArgumentNullException.
            if (!(value is QEasy))
                throw new ArgumentException();
            return Add((QEasy)value);
        }

        /// <summary>
        /// מתודה הבודקת האם גודל המשתנה קבוע
        /// </summary>
        public bool IsFixedSize
        {
            get { return false; }
        }
    }
}
