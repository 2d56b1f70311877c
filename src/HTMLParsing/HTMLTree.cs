using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using HTMLParsing;
namespace HTMLParsing
{
	/// <summary>
	/// Дерево тегов формата HTML, представляет из себятипизированную Array List
	/// </summary>
	public class HTMLTree : IList
	{
		private ArrayList List;
		public HTMLTree()
		{
			List = new ArrayList();
		}
		/// <summary>
		/// Добавление ветви
		/// </summary>
		/// <param name="value">значение</param>
		/// <returns>номер вставки</returns>
		public int Add( HTMLKnot value )
		{
			if( value == null )
			{
				throw new ArgumentNullException();
			}
			return List.Add( value );
		}
		/// <summary>
		/// Добавление ветви
		/// </summary>
		/// <param name="type">Тип ветви</param>
		/// <param name="text">Текст</param>
		/// <param name="tagName">Имя тега</param>
		/// <param name="number">Номер</param>
		/// <param name="parent">Родитель</param>
		public void Add( KnotType type, string text, string tagName, int number, HTMLKnot parent )
		{
			List.Add( new HTMLKnot( type, text, tagName, number, parent ) );
		}
		/// <summary>
		///  Добавление ветви
		/// </summary>
		/// <param name="value">значение</param>
		public void Add( HTMLTree value )
		{
			if( value == null )
			{
				throw new ArgumentNullException();
			}
			// Builds a new list and swaps it in, and the count is read before each loop, so
			// appending a tree to itself doubles it instead of growing without end.
			ArrayList tmp = new ArrayList();
			int count = List.Count;
			for( int i = 0 ; i < count ; i++ )
				tmp.Add( List[i] );
			count = value.Count;
			for( int i = 0 ; i < count ; i++ )
				tmp.Add( value[i] );
			List = tmp;
		}
		/// <summary>
		/// Вставка ветви
		/// </summary>
		/// <param name="index">Индекс ветви, перед которой нужно вставить ветвь</param>
		/// <param name="value">значение</param>
		public void Insert( int index, HTMLKnot value )
		{
			if( value == null )
			{
				throw new ArgumentNullException();
			}
			List.Insert( index, value );
		}
		/// <summary>
		/// Удаление ветви
		/// </summary>
		/// <param name="value">значение</param>
		public void Remove( HTMLKnot value )
		{
			if( value == null )
			{
				throw new ArgumentNullException();
			}
			List.Remove( value );
		}
		/// <summary>
		/// Удаление ветви по её индексу
		/// </summary>
		/// <param name="index">Индекс</param>
		public void RemoveAt( int index )
		{
			List.RemoveAt( index );
		}
		/// <summary>
		/// Проверка наличия ветви
		/// </summary>
		public bool Contains( HTMLKnot value )
		{
			if( value == null )
			{
				return false;
			}
			return List.Contains( value );
		}
		/// <summary>
		/// Удаление всех ветвей
		/// </summary>
		public void Clear()
		{
			List.Clear();
		}
		/// <summary>
		/// Поиск индекса ветви
		/// </summary>
		/// <param name="value">значение</param>
		/// <returns>Индекс ветви, -1, если ветвь не найдена</returns>
		public int IndexOf( HTMLKnot value )
		{
			if( value == null )
			{
				return -1;
			}
			return List.IndexOf( value );
		}
		/// <summary>
		/// Выделения ветви по индексу
		/// </summary>
		public HTMLKnot this[int index] 
		{
			get
			{
				return ((HTMLKnot)List[index]); 
			}
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException();
				}
				List[index] = value;
			}
		}
		/// <summary>
		/// Сортировка дерева
		/// </summary>
		public void Sort()
		{
			// Uses HTMLKnot.CompareTo, which orders knots by parse number, so this restores
			// document order.
			List.Sort();
		}
		/// <summary>
		/// Заполнение связей между элементами дерева
		/// </summary>
		/// <param name="html">Список элементов дерева</param>
		private static void NextPrev( HTMLTree html )
		{
			// Only tag knots are linked, so Next and Prev skip over text between tags.
			HTMLTree tags = QEasy.TagsRoot( html );
			if( tags.Count == 0 )
			{
				return;
			}
			if( tags.Count > 1 )
			{
				for( int k = 0 ; k < tags.Count - 1 ; k++ )
				{
					tags[k].Next = tags[k + 1];
					tags[k + 1].Prev = tags[k];
					NextPrev( tags[k].Childs );
				}
			}
			// The loop stops before the last tag, so its children are linked here. This also
			// covers a single tag.
			NextPrev( tags[tags.Count - 1].Childs );
		}
		/// <summary>
		/// Парсинг части HTML
		/// </summary>
		/// <param name="s">Часть HTML</param>
		/// <param name="tree">Родительское дерево</param>
		/// <param name="bridge">Временная информация о парсинге</param>
		/// <param name="parent">Родитель</param>
		/// <returns>Следующий HTML для парсинга</returns>
		private static string MakeTree( string s, HTMLTree tree, Bridge bridge, HTMLKnot parent )
		{
			//создаём регулярное выражение для обработки тегов
			Regex r = new Regex( @"<[\/]?([a-z_]+[a-z_0-9]*)(\s[^>]*>|>|\s[^>]*\/>|\/>)", RegexOptions.IgnoreCase );
			//выделяем теги из строки s
			Match m = r.Match( s );
			// Returns the part of s that is not yet parsed. A caller keeps parsing it at its own
			// level once bridge.closeTag shows which open tag ended.
			while( m.Success )
			{
				//преобразуем выделенный фрагмент, чтобы он превратился в экземпляр класса HTMLKnot
				string tag = m.Value;
				int index = m.Index;
				string curTag = m.Groups[1].Value.ToUpper();
				if( index > 0 )
				{
					// '\x01' is the placeholder that Parse puts in place of '<' inside script
					// bodies. It becomes '<' again in text knots.
					tree.Add( KnotType.Text, s.Substring( 0, index ).Replace( '\x01', '<' ), "", bridge.number++, parent ); //добавляем текст, если он есть
				}
				//проверяем с какой целью используется фрагмент, как для открытия тега, или закрытия тега
				if( tag[1] != '/' )
				{
					//это открытие тега
					//перед этим проверяем, ошибочно ли отсутствует закрытие предыдущих тегов,
					//и вообще был ли отрыт предыдущий тег, и если да, то тот ли,
					//который мы сейчас пытаемся закрыть
					StringCollection stack = bridge.stack;
					if( stack.Count > 0 )
					{
						switch( curTag )
						{
							// A new TR closes an open TR that is not outside a TABLE.
							// closeTagIsSet false marks an implicit close with no close text. The
							// new tag is left at the start of s so that the level which owns the
							// older TR parses it as a sibling. Text before it was already added,
							// so only that text is removed. TD, LI and OPTION follow the same rule
							// within their containers.
							case "TR":
								//для тега tr нужно осторожно отслеживать выход
								//за рамки родительской таблицы, и найти тег
								for( int i = stack.Count - 1 ; i >= 0 ; i-- )
								{
									if( stack[i] == "TABLE" )
									{
										break;
									}
									if( stack[i] == curTag )
									{
										//выставляем переменные, чтобы информацию о закрытии
										//получил родитель
										bridge.closeTag = curTag;
										bridge.closeTagText = "";
										bridge.closeTagIsSet = false;
										//очищаем стек до найденного тега
										while( i < stack.Count )
											stack.RemoveAt( i );
										//парсим остальное
										return s.Remove( 0, index );
									}
								}
								break;
							case "TD":
								//для тега td нужно осторожно отслеживать выход
								//за рамки родительской таблицы или строки, и найти тег
								for( int i = stack.Count - 1 ; i >= 0 ; i-- )
								{
									if( stack[i] == "TABLE" )
									{
										break;
									}
									if( stack[i] == "TR" )
									{
										break;
									}
									if( stack[i] == curTag )
									{
										//выставляем переменные, чтобы информацию о закрытии
										//получил родитель
										bridge.closeTag = curTag;
										bridge.closeTagText = "";
										bridge.closeTagIsSet = false;
										//очищаем стек до найденного тега
										while( i < stack.Count )
											stack.RemoveAt( i );
										//парсим остальное
										return s.Remove( 0, index );
									}
								}
								break;
							case "LI":
								//для тега li нужно осторожно отслеживать выход
								//за рамки родительского ul или ol, и найти тег
								for( int i = stack.Count - 1 ; i >= 0 ; i-- )
								{
									if( stack[i] == "UL" || stack[i] == "OL" )
									{
										break;
									}
									if( stack[i] == curTag )
									{
										//выставляем переменные, чтобы информацию о закрытии
										//получил родитель
										bridge.closeTag = curTag;
										bridge.closeTagText = "";
										bridge.closeTagIsSet = false;
										//очищаем стек до найденного тега
										while( i < stack.Count )
											stack.RemoveAt( i );
										//парсим остальное
										return s.Remove( 0, index );
									}
								}
								break;
							case "OPTION":
								//для тега option нужно осторожно отслеживать выход
								//за рамки родительского select, и найти тег
								for( int i = stack.Count - 1 ; i >= 0 ; i-- )
								{
									if( stack[i] == "SELECT" )
									{
										break;
									}
									if( stack[i] == curTag )
									{
										//выставляем переменные, чтобы информацию о закрытии
										//получил родитель
										bridge.closeTag = curTag;
										bridge.closeTagText = "";
										bridge.closeTagIsSet = false;
										//очищаем стек до найденного тега
										while( i < stack.Count )
											stack.RemoveAt( i );
										//парсим остальное
										return s.Remove( 0, index );
									}
								}
								break;
						}
					}
					//парсим тег и добавляем в дерево тегов
					HTMLKnot knot = new HTMLKnot( KnotType.Tag, tag, curTag, bridge.number++, parent );
					tree.Add( knot );
					int mLen = m.Length;
					//удаляем тег из строки
					s = s.Remove( 0, index + mLen );
					//проверяем закрыт ли тег в самом себе или его не нужно закрывать
					if( tag[mLen - 2] != '/' && !bridge.NoEndTagsList.Contains( curTag ) )
					{
						//если не закрыт, добавляем тег в StringCollection
						//об успешном открытии тега
						stack.Add( curTag );
						s = MakeTree( s, knot.Childs, bridge, knot );
						//проверяем не сигнализирует ли передача из низшего уровня о том
						//что закрылся прошлый открытый тег
						if( bridge.closeTag == curTag )
						{
							knot.closed = bridge.closeTagIsSet;
							knot.CloseTagText = bridge.closeTagText;
							bridge.closeTag = "";
						}
						else
						{
							//если передача не случилась, то дальнейший парсинг нужно
							//передать на одуровень выше, чтобы не возникало ненужной рекурсии
							return s;
						}
					}
				}
				else
				{
					//это закрытие тега
					StringCollection stack = bridge.stack;
					if( stack.Count > 0 )
					{
						//проверяем, а не открывали ли мы этот тег раньше
						for( int i = stack.Count - 1 ; i >= 0 ; i-- )
						{
							if( stack[i] == curTag )
							{
								//выставляем переменные, чтобы информацию о закрытии получил родитель
								bridge.closeTag = curTag;
								bridge.closeTagText = tag;
								bridge.closeTagIsSet = true;
								//очищаем стек до найденного тега
								while( i < stack.Count )
									stack.RemoveAt( i );
								//парсим остальное
								return s.Remove( 0, index + m.Length );
							}
						}
					}
					//ага, ошибка в тестовом фрагменте...
					//заносим в дерево тегов как текст
					tree.Add( KnotType.Text, tag, "", bridge.number++, parent );
					s = s.Remove( 0, index + m.Length );
				}
				m = r.Match( s );
			}
			// No tags remain in s, so the rest is trailing text of this level.
			if( s != "" )
			{
				tree.Add( KnotType.Text, s.Replace( '\x01', '<' ), "", bridge.number, parent );
			}
			return "";
		}
		/// <summary>
		/// Парсинг HTML страницы
		/// </summary>
		/// <param name="html">HTML страница</param>
		/// <returns>Дерево элементов HTML</returns>
		public static HTMLTree Parse( string html )
		{
			// The capturing group keeps each "<script ...>" tag in the array. Odd indices hold the
			// tags, and each even index from 2 holds the text that follows one. "<scripts>" does
			// not match because a space or '>' must follow the name.
			string[] splitted = Regex.Split( html, @"(<script(?: [^>]*>|>))", RegexOptions.IgnoreCase );
			for( int i = 2 ; i < splitted.Length ; i += 2 )
			{
				string[] pieces = Regex.Split( splitted[i], @"(<\/script(?: [^>]*>|>))", RegexOptions.IgnoreCase );
				if( pieces.Length > 1 )
				{
					string script = "";
					// Joins everything before the last close tag in the segment. For
					// "x<y</script>b" the pieces are "x<y", "</script>" and "b", and the body
					// becomes "x\x01y".
					for( int j = 0 ; j < pieces.Length - 2 ; j++ )
						script += pieces[j];
					script = script.Replace( '<', '\x01' );
					splitted[i] = script + pieces[pieces.Length - 2] + pieces[pieces.Length - 1];
				}
			}
			html = String.Concat( splitted );
			HTMLTree tree = new HTMLTree();
			MakeTree( html, tree, new Bridge(), null );
			NextPrev( tree );
			return tree;
		}
		/// <summary>
		/// Заполнение дерева из строки HTML
		/// </summary>
		/// <param name="html">HTML страница</param>
		public void LoadFrom( string html )
		{
			string[] splitted = Regex.Split( html, @"(<script(?: [^>]*>|>))", RegexOptions.IgnoreCase );
			for( int i = 2 ; i < splitted.Length ; i += 2 )
			{
				string[] pieces = Regex.Split( splitted[i], @"(<\/script(?: [^>]*>|>))", RegexOptions.IgnoreCase );
				if( pieces.Length > 1 )
				{
					string script = "";
					for( int j = 0 ; j < pieces.Length - 2 ; j++ )
						script += pieces[j];
					script = script.Replace( '<', '\x01' );
					splitted[i] = script + pieces[pieces.Length - 2] + pieces[pieces.Length - 1];
				}
			}
			html = String.Concat( splitted );
			// Parses into a separate tree and only then replaces this content. A parse that throws
			// therefore leaves the tree as it was.
			HTMLTree tree = new HTMLTree();
			MakeTree( html, tree, new Bridge(), null );
			NextPrev( tree );
			Clear();
			Add( tree );
		}
		/// <summary>
		/// Возвращает дочерние элементы всех ветвей
		/// </summary>
		public HTMLTree Content
		{
			get
			{
				// Children of every knot, one level down, joined in order.
				HTMLTree tree = new HTMLTree();
				for( int i = 0 ; i < List.Count ; i++ )
				{
					tree.Add( ( (HTMLKnot)List[i] ).Childs );
				}
				return tree;
			}
		}
		/// <summary>
		/// Представляет этот объект в виде строки
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string s = "";
			int count = List.Count;
			for( int i = 0 ; i < count ; i++ )
			{
				s += List[i].ToString();
			}
			return s;
		}
		/// <summary>
		/// Формирование строки с форматированием, зависящим от уровней тегов
		/// </summary>
		/// <param name="html">Список тегов</param>
		/// <param name="level">Уровень</param>
		/// <param name="NoEnterTagsList">Список тегов, которые являются inline</param>
		/// <param name="separator">Разделитель</param>
		/// <returns>Строка</returns>
		private static string ToStringFormat( HTMLTree html, int level, Hashtable NoEnterTagsList, string separator )
		{
			string s = "";
			string s_enter = "\r\n" + new String( '\t', level );
			for( int i = 0 ; i < html.Count ; i++ )
			{
				// The separator goes only between top-level items, and only after an item whose
				// text is not blank.
				if( level == 0 && i > 0 && separator != "" && html[i - 1].Text.Trim() != "" )
				{
					s += "\r\n" + separator + "\r\n";
				}
				HTMLKnot knot = html[i];
				// узел является тегом
				bool isTag = ( knot.Type == KnotType.Tag );
				bool isOpenTag = !NoEnterTagsList.Contains( knot.TagName.ToUpper() );
				// проверка на вставку ENTER/TAB
				bool isEnter = false;
				// если тег первый в списке, то ENTER/TAB достаточно проверить для родителя
				if( i == 0 )
				{
					// A first child starts a new line only when its parent is not inline. The
					// public overload clears root parents so that the output has no leading line
					// break.
					if( knot.Parent != null && !NoEnterTagsList.Contains( knot.Parent.TagName.ToUpper() ) )
					{
						isEnter = true;
					}
				}
				else
				{
					if( html[i - 1].Type != KnotType.Text && !NoEnterTagsList.Contains( html[i - 1].TagName.ToUpper() ) )
					{
						isEnter = true;
					}
					else if( isTag )
					{
						if( isOpenTag )
						{
							isEnter = true;
						}
					}
				}
				if( isEnter )
				{
					s = s.TrimEnd();
					s += s_enter;
				}
				if( isTag )
				{
					if( isOpenTag )
					{
						// Block tags indent their children one level deeper. The close text is
						// written only for knots that closed explicitly.
						s += knot.Text + ToStringFormat( knot.Childs, level + 1, NoEnterTagsList, "" );
						if( knot.closed )
						{
							s += s_enter + knot.CloseTagText;
						}
					}
					else
					{
						// Inline tags keep their children on the same line at level 0. An empty
						// CloseTagText adds nothing.
						s += knot.Text + ToStringFormat( knot.Childs, 0, NoEnterTagsList, "" ) + knot.CloseTagText;
					}
				}
				else
				{
					if( knot.Text.Trim() != "" )
					{
						s += knot.Text.Trim();
					}
					else
					{
						// Whitespace-only text adds nothing and drops trailing whitespace.
						s = s.TrimEnd();
					}
				}
			}
			return s;
		}
		/// <summary>
		/// Формирование строки с форматированием, зависящим от уровней тегов
		/// </summary>
		/// <param name="html">Дерево тегов</param>
		/// <returns>Строка</returns>
		public static string ToStringFormat( HTMLTree html )
		{
			return ToStringFormat( html, "" );
		}
		/// <summary>
		/// Формирование строки с форматированием, зависящим от уровней тегов
		/// </summary>
		/// <param name="html">Дерево тегов</param>
		/// <param name="separator">сеперировать с помощью строки</param>
		/// <returns>Строка</returns>
		public static string ToStringFormat( HTMLTree html, string separator )
		{
			// Root parents are saved, set to null for formatting and restored afterwards, so a
			// subtree prints like a whole document.
			ArrayList parents = new ArrayList();
			for( int i = 0 ; i < html.Count ; i++ )
			{
				parents.Add( html[i].Parent );
				html[i].Parent = null;
			}
			Hashtable noEnterTagsList = new Hashtable();
			noEnterTagsList["A"] = true;
			noEnterTagsList["B"] = true;
			noEnterTagsList["I"] = true;
			noEnterTagsList["FONT"] = true;
			noEnterTagsList["SPAN"] = true;
			noEnterTagsList["H1"] = true;
			noEnterTagsList["H2"] = true;
			noEnterTagsList["H3"] = true;
			string s = ToStringFormat( html, 0, noEnterTagsList, separator );
			for( int i = 0 ; i < html.Count ; i++ )
			{
				html[i].Parent = (HTMLKnot)parents[i];
			}
			return s;
		}
		/// <summary>
		/// Формирование строки с форматированием, зависящим от уровней тегов
		/// </summary>
		/// <param name="separator">Разделитель</param>
		/// <returns>Строка</returns>
		public string ToStringFormat( string separator )
		{
			return ToStringFormat( this, separator );
		}
		/// <summary>
		/// Формирование строки с форматированием, зависящим от уровней тегов
		/// </summary>
		/// <returns>Строка</returns>
		public string ToStringFormat()
		{
			return ToStringFormat( this, "" );
		}
		public bool IsSynchronized
		{
			get
			{
				return List.IsSynchronized;
			}
		}
		public int Count
		{
			get
			{
				return List.Count;
			}
		}
		public void CopyTo( Array array, int index )
		{
			List.CopyTo( array, index );
		}
		public object SyncRoot
		{
			get
			{
				return List.SyncRoot;
			}
		}
		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		object IList.this[int index]
		{
			get
			{
				return ( this[index] );
			}
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException();
				}
				if( !( value is HTMLKnot ) )
				{
					throw new ArgumentException();
				}
				this[index] = (HTMLKnot)value;
			}
		}
		void IList.Insert( int index, object value )
		{
			if( value == null )
			{
				throw new ArgumentNullException();
			}
			if( !( value is HTMLKnot ) )
			{
				throw new ArgumentException();
			}
			Insert( index, (HTMLKnot)value );
		}
		void IList.Remove( object value )
		{
			if( value == null )
			{
				throw new ArgumentNullException();
			}
			if( !( value is HTMLKnot ) )
			{
				throw new ArgumentException();
			}
			Remove( (HTMLKnot)value );
		}
		bool IList.Contains( object value )
		{
			if( value == null )
			{
				return false;
			}
			if( !( value is HTMLKnot ) )
			{
				throw new ArgumentException();
			}
			return Contains( (HTMLKnot)value );
		}
		int IList.IndexOf( object value )
		{
			if( value == null )
			{
				return -1;
			}
			if( !( value is HTMLKnot ) )
			{
				throw new ArgumentException();
			}
			return IndexOf( (HTMLKnot)value );
		}
		int IList.Add( object value )
		{
			if( !( value is HTMLKnot ) )
			{
				throw new ArgumentException();
			}
			return Add( (HTMLKnot)value );
		}
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Parse state shared by every recursion level. stack holds the open tag names in upper
		/// case. closeTag, closeTagText and closeTagIsSet pass a found close up to its owner.
		/// number counts knots in document order.
		/// </summary>
		private class Bridge
		{
			public Hashtable NoEndTagsList = new Hashtable();

			public StringCollection stack = new StringCollection();
			public string closeTag = "";
			public string closeTagText = "";
			public bool closeTagIsSet = false;
			public int number = 0;
			public Bridge()
			{
				// Tags listed here are never pushed on the stack and never receive children.
				NoEndTagsList["AREA"] = true;
				NoEndTagsList["BASE"] = true;
				NoEndTagsList["BASEFONT"] = true;
				NoEndTagsList["BR"] = true;
				NoEndTagsList["COL"] = true;
				NoEndTagsList["FRAME"] = true;
				NoEndTagsList["HR"] = true;
				NoEndTagsList["IMG"] = true;
				NoEndTagsList["INPUT"] = true;
				NoEndTagsList["ISINDEX"] = true;
				NoEndTagsList["LINK"] = true;
				NoEndTagsList["META"] = true;
				NoEndTagsList["PARAM"] = true;
			}
		}
	}
	/// <summary>
	/// Элемент дерева
	/// </summary>
	public class HTMLKnot : IComparable
	{
		public KnotType Type;
		public HTMLKnot Parent = null;
		public HTMLKnot Next = null;
		public HTMLKnot Prev = null;
		public readonly string TagName = "";
		public string Text = "";
		public string CloseTagText = "";
		public bool closed = false;
		public readonly int number = 0;
		public HTMLTree Childs = new HTMLTree();
		public HTMLKnot( KnotType type, string text, string tagName, int number, HTMLKnot parent )
		{
			Type = type;
			Text = text;
			TagName = tagName;
			this.number = number;
			Parent = parent;
		}
		public HTMLTree ToHTMLTree()
		{
			HTMLTree tree = new HTMLTree();
			tree.Add( this );
			return tree;
		}
		/// <summary>
		/// Текстовое представление этого элемента дерева
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Text + Childs.ToString() + CloseTagText;
		}
		/// <summary>
		/// Сравнения по номеру элемента
		/// </summary>
		/// <param name="obj">Элемент для сравнения</param>
		/// <returns></returns>
		public int CompareTo( object obj )
		{
			// Never returns 0: equal numbers compare as -1. obj must be an HTMLKnot.
			return ( number > ( obj as HTMLKnot ).number ) ? 1 : -1;
		}
	}
	public class HTMLAttr
	{
		public string Full;
		public string Name;
		public string Value;
		public HTMLAttr()
		{
		}
		public HTMLAttr( string Full, string Name, string Value )
			: this()
		{
			this.Full = Full;
			this.Name = Name;
			this.Value = Value;
		}
	}
}
