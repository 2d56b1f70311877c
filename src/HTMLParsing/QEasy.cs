/*
 * Turns a list of HTML knots into another list by applying one selector step, with one subclass
 * for each kind of step: level, tag name, attribute test, id, class, :parent/:first/:last, index
 * ranges, a bracketed subquery and :has. Each subclass keeps its parsed argument in public fields,
 * which are set either by LoadFrom on an existing instance or by the static Parse. Both read a
 * selector fragment, and its Pattern constant describes how such a fragment looks. Run then
 * filters or expands the input tree by calling the static helpers of the base class. Bracket and
 * :has steps hand their nested query to OQuery.Run.
 */
using System;
using System.Text.RegularExpressions;
namespace HTMLParsing
{
	/// <summary>
	/// The base step's Run returns its input unchanged; the static helpers below build new trees,
	/// except that CaseSuffix passes its input through when the suffix is unknown.
	/// </summary>
	public class QEasy
	{
		public const string Pattern=@"\s*&\s*";
		public QEasy()
		{
		}

		public virtual HTMLTree Run(HTMLTree html)
		{
			return html;
		}

		/// <summary>
		/// Parses the markup first and then runs the tree overload, so subclasses only need to
		/// override that overload.
		/// </summary>
		public virtual HTMLTree Run(string html)
		{
			return Run(HTMLTree.Parse(html));
		}

		/// <summary>
		/// Keeps a knot only if no earlier position holds the same knot by ==. A match sets j to i,
		/// and the loop increment pushes j to i+1, which fails the j&lt;i+1 test. Without a match,
		/// j stops at i and the knot is added. Order of first occurrences is preserved.
		/// </summary>
		static public HTMLTree DelRepeat(HTMLTree html)
		{
			HTMLTree Ret=new HTMLTree();
			for(int i=0;i<html.Count;i++)
			{
				HTMLKnot K=html[i];
				int j=0;
				for(;j<i;j++) if(K==html[j]) j=i;
				if(j<i+1) Ret.Add(K);
			}
			return Ret;
		}

		static public HTMLTree GetElement(HTMLTree html, int index)
		{
			HTMLTree Ret=new HTMLTree();
			// An index outside the tree, including -1 from Last on an empty tree, yields an empty
			// tree instead of throwing.
			if(index>=0&&index<html.Count) Ret.Add(html[index]);
			return Ret;
		}

		static public HTMLTree First(HTMLTree html)
		{
			return GetElement(html, 0);
		}

		static public HTMLTree Last(HTMLTree html)
		{
			return GetElement(html, html.Count-1);
		}

		static public HTMLTree Parents(HTMLTree html)
		{
			HTMLTree Ret=new HTMLTree();
			// Knots with a shared parent add that parent once each, so duplicates are possible;
			// QEasySuffix.Run passes the result through DelRepeat.
			for(int i=0;i<html.Count;i++) if(html[i].Parent!=null) Ret.Add(html[i].Parent);
			return Ret;
		}

		static public HTMLTree FindTag(HTMLTree html, string tagname)
		{
			HTMLTree Ret=new HTMLTree();
			// Uses an exact == comparison, which is why QEasyTag upper-cases its name before
			// calling.
			for(int i=0;i<html.Count;i++) if(html[i].TagName==tagname) Ret.Add(html[i]);
			return Ret;
		}

		public static HTMLTree TagsAll(HTMLTree html)
		{
			HTMLTree Ret=new HTMLTree();
			for(int i=0;i<html.Count;i++)
			{
				HTMLKnot K=html[i];
				if(K.Type==KnotType.Tag)
				{
					Ret.Add(K);
					// Recurses only below tag knots: each tag is added, then the result for its
					// children, so tags come out depth-first and children of non-tag knots are
					// skipped.
					Ret.Add(TagsAll(K.Childs));
				}
			}
			return Ret;
		}

		public static HTMLTree TagsIn(HTMLTree html)
		{
			HTMLTree Ret=new HTMLTree();
			for(int i=0;i<html.Count;i++)
			{
				HTMLKnot K=html[i];
				if(K.Type==KnotType.Tag)
				{
					// Unlike TagsAll, the tags in the input itself are left out; only their
					// descendant tags are collected.
					Ret.Add(TagsAll(K.Childs));
				}
			}
			return Ret;
		}

		public static HTMLTree TagsRoot(HTMLTree html)
		{
			HTMLTree Ret=new HTMLTree();
			for(int i=0;i<html.Count;i++)
			{
				if(html[i].Type==KnotType.Tag)
				{
					Ret.Add(html[i]);
				}
			}
			return Ret;
		}

		public static HTMLTree TagsChild(HTMLTree html)
		{
			HTMLTree Ret=new HTMLTree();
			for(int i=0;i<html.Count;i++)
			{
				if(html[i].Type==KnotType.Tag)
				{
					// Takes only the direct child tags of each tag, one level down.
					Ret.Add(TagsRoot(html[i].Childs));
				}
			}
			return Ret;
		}

		public static HTMLTree CaseId(HTMLTree html, string Value)
		{
			HTMLTree Ret=new HTMLTree();
	
			// Escapes these regex metacharacters so that such characters in the id match literally
			// inside the patterns built below.
			Value = Value.Replace("(", "\\(").Replace(")", "\\)");
			Value = Value.Replace("?", "\\?");
			Value = Value.Replace("*", "\\*");
			Value = Value.Replace("+", "\\+");
			Value = Value.Replace("-", "\\-");
			Value = Value.Replace(".", "\\.");
			Value = Value.Replace(",", "\\,");
			Value = Value.Replace("^", "\\^");
			Value = Value.Replace("$", "\\$");

			for(int i=0;i<html.Count;i++)
			{
				HTMLKnot K=html[i];
				if(K.Type==KnotType.Tag)
				{
					// Matches the id unquoted and followed by whitespace or >, double-quoted, or
					// single-quoted. For example, <div id="main"> matches the second form for the
					// value main. The leading \s requires whitespace before id.
					if(
						Regex.IsMatch(K.Text, @"\sid\s*=\s*"+Value+@"(\s[^>]*>|>)", RegexOptions.IgnoreCase)
							||
						Regex.IsMatch(K.Text, @"\sid\s*=\s*"""+Value+@"""[^>]*>", RegexOptions.IgnoreCase)
							||
						Regex.IsMatch(K.Text, @"\sid\s*=\s*'"+Value+@"'[^>]*>", RegexOptions.IgnoreCase)
						)
						Ret.Add(K);
				}
			}
			return Ret;
		}

		public static HTMLTree CaseParam(HTMLTree html, string Name, Operator Oper, string Value)
		{
			HTMLTree Ret=new HTMLTree();

			// The name goes into the pattern unescaped; the \s prefix keeps a longer attribute
			// name that ends with it from matching.
			Name = @"\s"+Name;
			// The backslash is escaped first; if it came later, the backslashes added for the
			// other characters would be doubled.
			Value = Value.Replace("\\", "\\\\").Replace("[", "\\[").Replace("{", "\\{").Replace("|", "\\|");
			Value = Value.Replace("(", "\\(").Replace(")", "\\)");
			Value = Value.Replace("?", "\\?");
			Value = Value.Replace("*", "\\*");
			Value = Value.Replace("+", "\\+");
			Value = Value.Replace("-", "\\-");
			Value = Value.Replace(".", "\\.");
			Value = Value.Replace(",", "\\,");
			Value = Value.Replace("^", "\\^");
			Value = Value.Replace("$", "\\$");

			switch(Oper)
			{
				case Operator.Eq:
					for(int i=0;i<html.Count;i++)
					{
						HTMLKnot K=html[i];
						if(K.Type==KnotType.Tag)
						{
							if(
								Regex.IsMatch(K.Text, Name+@"\s*=\s*"+Value+@"(\s[^>]*>|>)", RegexOptions.IgnoreCase)
									||
								Regex.IsMatch(K.Text, Name+@"\s*=\s*"""+Value+@"""[^>]*>", RegexOptions.IgnoreCase)
									||
								Regex.IsMatch(K.Text, Name+@"\s*=\s*'"+Value+@"'[^>]*>", RegexOptions.IgnoreCase)
								)
								Ret.Add(K);
						}
					}
					return Ret;
				case Operator.Left:
					for(int i=0;i<html.Count;i++)
					{
						HTMLKnot K=html[i];
						if(K.Type==KnotType.Tag)
						{
							if(
								Regex.IsMatch(K.Text, Name+@"\s*=\s*"+Value+@"[^\s]*(\s[^>]*>|>)", RegexOptions.IgnoreCase)
									||
								Regex.IsMatch(K.Text, Name+@"\s*=\s*"""+Value+@"[^""]*""[^>]*>", RegexOptions.IgnoreCase)
									||
								Regex.IsMatch(K.Text, Name+@"\s*=\s*'"+Value+@"[^']*'[^>]*>", RegexOptions.IgnoreCase)
								)
								Ret.Add(K);
						}
					}
					return Ret;
				case Operator.Center:
					for(int i=0;i<html.Count;i++)
					{
						HTMLKnot K=html[i];
						if(K.Type==KnotType.Tag)
						{
							if(
								Regex.IsMatch(K.Text, Name+@"\s*=\s*[^\s]*"+Value+@"[^\s]*(\s[^>]*>|>)", RegexOptions.IgnoreCase)
									||
								Regex.IsMatch(K.Text, Name+@"\s*=\s*""[^""]*"+Value+@"[^""]*""[^>]*>", RegexOptions.IgnoreCase)
									||
								Regex.IsMatch(K.Text, Name+@"\s*=\s*'[^']*"+Value+@"[^']*'[^>]*>", RegexOptions.IgnoreCase)
								)
								Ret.Add(K);
						}
					}
					return Ret;
				case Operator.Right:
					for(int i=0;i<html.Count;i++)
					{
						HTMLKnot K=html[i];
						if(K.Type==KnotType.Tag)
						{
							if(
								Regex.IsMatch(K.Text, Name+@"\s*=\s*[^\s]*"+Value+@"(\s[^>]*>|>)", RegexOptions.IgnoreCase)
									||
								Regex.IsMatch(K.Text, Name+@"\s*=\s*""[^""]*"+Value+@"""[^>]*>", RegexOptions.IgnoreCase)
									||
								Regex.IsMatch(K.Text, Name+@"\s*=\s*'[^']*"+Value+@"'[^>]*>", RegexOptions.IgnoreCase)
								)
								Ret.Add(K);
						}
					}
					return Ret;
			}
			return Ret;
		}

		/// <summary>
		/// Unquoted, the class must equal the value. Quoted, the value may be any token separated
		/// by spaces or commas, so class="a big b" matches big.
		/// </summary>
		public static HTMLTree CaseClass(HTMLTree html, string Value)
		{
			HTMLTree Ret=new HTMLTree();

			Value = Value.Replace("(", "\\(").Replace(")", "\\)");
			Value = Value.Replace("?", "\\?");
			Value = Value.Replace("*", "\\*");
			Value = Value.Replace("+", "\\+");
			Value = Value.Replace("-", "\\-");
			Value = Value.Replace(".", "\\.");
			Value = Value.Replace(",", "\\,");
			Value = Value.Replace("^", "\\^");
			Value = Value.Replace("$", "\\$");

			for(int i=0;i<html.Count;i++)
			{
				HTMLKnot K=html[i];
				if(K.Type==KnotType.Tag)
				{
					if(
						Regex.IsMatch(K.Text, @"\sclass\s*=\s*"+Value+@"(\s[^>]*>|>)", RegexOptions.IgnoreCase)
							||
						Regex.IsMatch(K.Text, @"\sclass\s*=\s*""([^""]*[ ,]|)"+Value+@"([ ,][^""]*|)""[^>]*>", RegexOptions.IgnoreCase)
							||
						Regex.IsMatch(K.Text, @"\sclass\s*=\s*'([^']*[ ,]|)"+Value+@"([ ,][^']*|)'[^>]*>", RegexOptions.IgnoreCase)
						)
						Ret.Add(K);
				}
			}
			return Ret;
		}

		public static HTMLTree CaseSuffix(HTMLTree html, string Value)
		{
			string suffix="";

			// Takes the word after the colon and any whitespace. For example, ": Last" gives Last,
			// which becomes :LAST. Without a colon, suffix stays empty and the tree is returned
			// unchanged.
			Match M = Regex.Match(Value, @":[\s]*([^\s]*)", RegexOptions.IgnoreCase );
			if(M.Value!="") suffix=":"+M.Groups[1].Value.ToUpper(); 
	
			switch(suffix)
			{
				case ":PARENT":
					return Parents(html);
				case ":FIRST":
					return First(html);
				case ":LAST":
					return Last(html);
			}

			return html;

		}


	}

	public class QEasyLevel: QEasy
	{
		/// <summary>
		/// The combined separator pattern; the four constants after it are its parts, one for each
		/// level.
		/// </summary>
		public const string Pattern = @"(?:\s*\*\s*|\s*>\s*|\s*\^\s*|\s+)";
		public const string PatternAll = @"\s*\*\s*";
		public const string PatternChild = @"\s*>\s*";
		public const string PatternRoot = @"\s*\^\s*";
		public const string PatternIn = @"\s+";
		public Level level=Level.All;
		public QEasyLevel()
		{
		}
		public QEasyLevel(Level level):this()
		{
			this.level=level;
		}

		/// <summary>
		/// Each test must match the whole string, so surrounding text fails. An unrecognized string
		/// returns false and leaves level unchanged.
		/// </summary>
		public bool LoadFrom(string str)
		{
			if(Regex.IsMatch(str, @"^\s*\*\s*$")){
				level=Level.All;
				return true;
			}
			if(Regex.IsMatch(str, @"^\s*>\s*$")){
				level=Level.Child;
				return true;
			}
			if(Regex.IsMatch(str, @"^\s*\^\s*$")){
				level=Level.Root;
				return true;
			}
			if(Regex.IsMatch(str, @"^\s+$")){
				level=Level.In;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same tests as LoadFrom, but returns a new instance, or null when none fits.
		/// </summary>
		public static QEasyLevel Parse(string str)
		{
			if(Regex.IsMatch(str, @"^\s*\*\s*$"))
				return new QEasyLevel(Level.All);
			if(Regex.IsMatch(str, @"^\s*>\s*$"))
				return new QEasyLevel(Level.Child);
			if(Regex.IsMatch(str, @"^\s*\^\s*$"))
				return new QEasyLevel(Level.Root);
			if(Regex.IsMatch(str, @"^\s+$"))
				return new QEasyLevel(Level.In);
			return null;
		}

		/// <summary>
		/// Every branch removes duplicates. A level outside the four cases falls back to the All
		/// behaviour.
		/// </summary>
		public override HTMLTree Run(HTMLTree html)
		{
			switch(level)
			{
				case Level.All:
					return DelRepeat(TagsAll(html));
				case Level.Child:
					return DelRepeat(TagsChild(html));
				case Level.Root:
					return DelRepeat(TagsRoot(html));
				case Level.In:
					return DelRepeat(TagsIn(html));
			}
			return DelRepeat(TagsAll(html));
		}

	}

	public class QEasyTag: QEasy
	{
		public const string Pattern = @"[a-z_]+[a-z0-9]*";
		public string tagName="";

		public QEasyTag()
		{
		}
		public QEasyTag(string tagName):this()
		{
			this.tagName=tagName;
		}

		/// <summary>
		/// Accepts any string as the tag name and never fails; Parse likewise never returns null.
		/// </summary>
		public bool LoadFrom(string str)
		{
			tagName=str;
			return true;
		}

		public static QEasyTag Parse(string str)
		{
			return new QEasyTag(str);
		}
		public override HTMLTree Run(HTMLTree html)
		{
			return FindTag(html, tagName.ToUpper());
		}
	}

	public class QEasyParam: QEasy
	{
		public const string Pattern = @"\[\s*([a-z_]+[a-z0-9_\-]*[a-z0-9_]|[a-z_]+[a-z0-9_]*)\s*([\^\$\*]?=)\s*((?:[^ \]""']+|""[^""]*""|'[^']*'))\s*\]";
		public string paramName="";
		public Operator paramOper=Operator.Center;
		public string paramValue="";
		public QEasyParam()
		{
		}
		public QEasyParam(string paramName):this()
		{
			this.paramName=paramName;
		}
		public QEasyParam(string paramName, Operator paramOper, string paramValue):this()
		{
			this.paramName=paramName;
			this.paramOper=paramOper;
			this.paramValue=paramValue;
		}

		public bool LoadFrom(string str)
		{
			// Group 1 is the name, group 2 the operator (=, ^=, *= or $=) and group 3 the value. A
			// quoted value keeps its quotes in the capture; an unquoted one cannot hold spaces, ]
			// or quotes.
			Match M=Regex.Match(str, @"^\[\s*([a-z_]+[a-z0-9_\-]*[a-z0-9_]|[a-z_]+[a-z0-9_]*)\s*([\^\$\*]?=)\s*((?:[^ \]""']+|""[^""]*""|'[^']*'))\s*\]$", RegexOptions.IgnoreCase );
			if(!M.Success || M.Groups.Count<4) return false;
			else
			{
				paramName=M.Groups[1].Value;
				paramValue=M.Groups[3].Value;
				// Strips one character from each end of a quoted value; for example,
				// [href^="http"] leaves http with operator Left.
				if(paramValue[0]=='\'' || paramValue[0]=='"') paramValue=paramValue.Substring(1, paramValue.Length-2);
				switch(M.Groups[2].Value)
				{
					case "=":
						paramOper=Operator.Eq;
						break;
					case "^=":
						paramOper=Operator.Left;
						break;
					case "*=":
						paramOper=Operator.Center;
						break;
					case "$=":
						paramOper=Operator.Right;
						break;
				}
				return true;
			}
		}

		public static QEasyParam Parse(string str)
		{
			Match M=Regex.Match(str, @"^\[\s*([a-z_]+[a-z0-9_\-]*[a-z0-9_]|[a-z_]+[a-z0-9_]*)\s*([\^\$\*]?=)\s*((?:[^ \]""']+|""[^""]*""|'[^']*'))\s*\]$", RegexOptions.IgnoreCase );
			if(!M.Success || M.Groups.Count<4) return null;
			else
			{
				string parName=M.Groups[1].Value;
				string parValue=M.Groups[3].Value;
				if(parValue[0]=='\'' || parValue[0]=='"') parValue=parValue.Substring(1, parValue.Length-2);
				switch(M.Groups[2].Value)
				{
					case "=":
						return new QEasyParam(parName, Operator.Eq, parValue);
					case "^=":
						return new QEasyParam(parName, Operator.Left, parValue);
					case "*=":
						return new QEasyParam(parName, Operator.Center, parValue);
					case "$=":
						return new QEasyParam(parName, Operator.Right, parValue);
				}
				return null;
			}
		}

		public override HTMLTree Run(HTMLTree html)
		{
			return CaseParam(html, this.paramName, this.paramOper, this.paramValue);
		}
	}

	public class QEasyId: QEasy
	{
		/// <summary>
		/// Not anchored, so the first #name anywhere in the input string supplies the id.
		/// </summary>
		public const string Pattern=@"#([a-z_0-9]+)";
		public string Value="";
		public QEasyId()
		{
		}
		public QEasyId(string Value):this()
		{
			this.Value=Value;
		}

		public bool LoadFrom(string str)
		{
			Match M=Regex.Match(str, Pattern, RegexOptions.IgnoreCase);
			bool R=(M.Groups.Count>1);
			if(R) Value=M.Groups[1].Value;
			return R;
		}

		public static QEasyId Parse(string str)
		{
			Match M=Regex.Match(str, Pattern, RegexOptions.IgnoreCase);
			if(M.Groups.Count>1) return new QEasyId(M.Groups[1].Value);
			return null;
		}

		public override HTMLTree Run(HTMLTree html)
		{
			return CaseId(html, this.Value);
		}
	}

	public class QEasyClass: QEasy
	{
		public const string Pattern=@"\.([a-z_0-9]+)";
		public string className="";
		public QEasyClass()
		{
		}
		public QEasyClass(string className):this()
		{
			this.className=className;
		}

		public bool LoadFrom(string str)
		{
			Match M=Regex.Match(str, Pattern, RegexOptions.IgnoreCase);
			bool R=(M.Groups.Count>1);
			if(R) className=M.Groups[1].Value;
			return R;
		}

		public static QEasyClass Parse(string str)
		{
			Match M=Regex.Match(str, Pattern, RegexOptions.IgnoreCase);
			if(M.Groups.Count>1) return new QEasyClass(M.Groups[1].Value);
			return null;
		}

		public override HTMLTree Run(HTMLTree html)
		{
			return CaseClass(html, className);
		}
	}

	public class QEasySuffix: QEasy
	{
		public const string Pattern=@"(:\s*parent|:\s*first|:\s*last)";
		/// <summary>
		/// Keeps the raw text, colon and spacing included; CaseSuffix normalizes it when Run is
		/// called.
		/// </summary>
		public string suffix="";
		public QEasySuffix()
		{
		}
		public QEasySuffix(string suffix):this()
		{
			this.suffix=suffix;
		}

		public bool LoadFrom(string str)
		{
			// The whole string must be one suffix, ignoring case; for example ": first" is
			// accepted.
			if(Regex.IsMatch(str, @"^(:\s*parent|:\s*first|:\s*last)$", RegexOptions.IgnoreCase))
			{
				suffix=str;
				return true;
			}
			return false;
		}

		public static QEasySuffix Parse(string str)
		{
			if(Regex.IsMatch(str, @"^(:\s*parent|:\s*first|:\s*last)$", RegexOptions.IgnoreCase))
				return new QEasySuffix(str);
			return null;
		}

		public override HTMLTree Run(HTMLTree html)
		{
			return DelRepeat( CaseSuffix(html, suffix) );
		}
	}

	public class QEasyGreater: QEasy
	{
		public const string Pattern=@":\s*(?:gt|great|greater|greatert|greaterthen)\s*\(\s*([\-\+]?[0-9]+)\s*\)";
		public int index=0;
		public QEasyGreater()
		{
		}
		public QEasyGreater(int index):this()
		{
			this.index=index;
		}

		public bool LoadFrom(string str)
		{
			Match M=Regex.Match(str, Pattern, RegexOptions.IgnoreCase);
			bool R=(M.Groups.Count>1);
			// A digit string beyond the int range makes int.Parse throw.
			if(R) index=int.Parse(M.Groups[1].Value);
			return R;
		}

		public static QEasyGreater Parse(string str)
		{
			Match M=Regex.Match(str, Pattern, RegexOptions.IgnoreCase);
			if(M.Groups.Count>1) return new QEasyGreater(int.Parse(M.Groups[1].Value));
			return null;
		}

		public override HTMLTree Run(HTMLTree html)
		{
			HTMLTree Ret=new HTMLTree();
			// Starts at index-1, clamped to 0, and copies through the end. For example, index 3 on
			// five knots gives positions 2, 3 and 4; zero or a negative index copies all.
			for(int i=Math.Max(0, index-1); i<html.Count; i++)
				Ret.Add(html[i]);
			return Ret;
		}
	}

	public class QEasyLower: QEasy
	{
		public const string Pattern=@":\s*(?:lt|low|lower|lowert|lowerthen)\s*\(\s*([\-\+]?[0-9]+)\s*\)";
		public int index=0;
		public QEasyLower()
		{
		}
		public QEasyLower(int index):this()
		{
			this.index=index;
		}

		public bool LoadFrom(string str)
		{
			Match M=Regex.Match(str, Pattern, RegexOptions.IgnoreCase);
			bool R=(M.Groups.Count>1);
			if(R) index=int.Parse(M.Groups[1].Value);
			return R;
		}

		public static QEasyLower Parse(string str)
		{
			Match M=Regex.Match(str, Pattern, RegexOptions.IgnoreCase);
			if(M.Groups.Count>1) return new QEasyLower(int.Parse(M.Groups[1].Value));
			return null;
		}

		public override HTMLTree Run(HTMLTree html)
		{
			HTMLTree Ret=new HTMLTree();
			// Copies the first index knots. For example, index 3 gives positions 0, 1 and 2; zero
			// or a negative index gives an empty tree.
			for(int i=0; i<Math.Min(html.Count, index); i++)
				Ret.Add(html[i]);
			return Ret;
		}
	}

	public class QEasyEqual: QEasy
	{
		public const string Pattern=@":\s*(?:eq|equal|equals|range|ranges)\s*\(\s*([\-\+]?[0-9]+)(?:\s*[\,\:\;\s]\s*([\-\+]?[0-9]+))?\s*\)";
		public int beg=0;
		public int end=0;
		public QEasyEqual()
		{
		}
		public QEasyEqual(int index):this()
		{
			this.beg=index;
			this.end=index;
		}
		public QEasyEqual(int beg, int end):this()
		{
			this.beg=beg;
			this.end=end;
		}

		public bool LoadFrom(string str)
		{
			// Anchored at both ends, with an optional second number after a comma, colon,
			// semicolon or whitespace; one number sets both beg and end to it.
			Match M=Regex.Match(str, @"^:\s*(?:eq|equal|equals|range|ranges)\s*\(\s*([\-\+]?[0-9]+)(?:\s*[\,\:\;\s]\s*([\-\+]?[0-9]+))?\s*\)$", RegexOptions.IgnoreCase );
			if(M.Value=="") return false;
			else
			{
				if(M.Groups[2].Value!="")
				{
					beg=int.Parse(M.Groups[1].Value);
					end=int.Parse(M.Groups[2].Value);
				}
				else
				{
					beg=int.Parse(M.Groups[1].Value);
					end=int.Parse(M.Groups[1].Value);
				}
				return true;
			}			
		}

		public static QEasyEqual Parse(string str)
		{
			Match M=Regex.Match(str, @"^:\s*(?:eq|equal|equals|range|ranges)\s*\(\s*([\-\+]?[0-9]+)(?:\s*[\,\:\;\s]\s*([\-\+]?[0-9]+))?\s*\)$", RegexOptions.IgnoreCase );
			if(M.Value=="") return null;
			else if(M.Groups[2].Value!="") return new QEasyEqual(int.Parse(M.Groups[1].Value), int.Parse(M.Groups[2].Value));
			else return new QEasyEqual(int.Parse(M.Groups[1].Value));
		}
		public override HTMLTree Run(HTMLTree html)
		{
			HTMLTree Ret=new HTMLTree();
			// A positive end counts from 1. For example, :eq(2,4) on five knots gives positions 1
			// to 3, and :eq(3) gives position 2.
			if(end>0) 
			{
				for(int i=Math.Max(0, beg-1); i<Math.Min(html.Count, end); i++)
					Ret.Add(html[i]);
			}
			else
			{
				// Otherwise positions count back from the end. On five knots, :eq(-1) gives
				// position 4, :eq(-1,-3) gives positions 2 to 4, and :eq(0) gives nothing.
				for(int i=Math.Max(0, html.Count+end); i<Math.Min(html.Count, html.Count+beg+1); i++)
					Ret.Add(html[i]);
			}
			return Ret;
		}
	}

	public class QEasyBracket: QEasy
	{
		public const string Pattern=@"\(";
		public OQuery OCommand=new OQuery();
		public QEasyBracket()
		{
		}
		public QEasyBracket(OQuery OCommand):this()
		{
			this.OCommand=OCommand;
		}

		public override HTMLTree Run(HTMLTree html)
		{
			// Applies the nested query held in OCommand to the incoming tree.
			return OQuery.Run(html, OCommand);
		}

	}

	public class QEasyHas: QEasy
	{
		public const string Pattern=@":\s*has\s*\(";
		private OQuery OCommand=new OQuery();
		public QEasyHas()
		{
		}
		public QEasyHas(OQuery OCommand):this()
		{
			this.OCommand=OCommand;
		}

		public override HTMLTree Run(HTMLTree html)
		{
			HTMLTree Ret=new HTMLTree();
			for(int i=0;i<html.Count;i++)
			{
				HTMLKnot P=html[i];
				// The nested query runs only on P's children, not on P itself.
				HTMLTree T=OQuery.Run(P.Childs, OCommand);
				if(T.Count > 0)
				{
					int k=0;
					bool insert=true;
					// Stops at the first rejected result. A result is accepted only if its number
					// is not less than P's and its Parent chain reaches P; a chain that ends in
					// null sets insert to false.
					for(;k<T.Count&&insert!=false;k++)
					{
						HTMLKnot K=T[k];
						if(K.number >= P.number)
						{
							for( ;K!=P && K!=null;K=K.Parent);
							insert=( K!=null );
						}
						else
						{
							insert=false;
						}
					}
					// P is kept only when the nested query found at least one knot and every
					// checked knot passed.
					if(insert) Ret.Add(P);
				}
			}
			return Ret;
		}
	}

}
