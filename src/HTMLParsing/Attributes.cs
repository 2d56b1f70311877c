/*
 * Holds the attributes of one tag knot in an untyped list whose entries are HTMLAttr objects. The
 * constructor fills the list by running one regular expression over the tag text that follows the
 * tag name. Later edits go through typed members that reject null. The explicit IList members also
 * reject objects of any other type and then forward to the typed members. Lookups by name or value
 * ignore case and return the first hit in list order.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace HTMLParsing
{
	public class Attributes : IList 
	{
		/// <summary>
		/// Backing store; the casts in the indexer and the lookups rely on every entry being a
		/// non-null HTMLAttr.
		/// </summary>
		private ArrayList List;
		public Attributes( HTMLKnot knot )
		{
			List = new ArrayList();

			// A knot that is not a tag gets an empty list rather than an exception.
			if( knot.Type != KnotType.Tag ) return;

			// Skips the first TagName.Length+1 characters of the text, then tries four
			// alternatives for each attribute: an unquoted value ending before >, a quote,
			// whitespace or a slash; a double-quoted value; a single-quoted value; and a bare
			// name. Each alternative keeps its full text, name and value in consecutive groups
			// starting at 1, 4, 7 and 10. For example, href=a.html> gives group 1 href=a.html,
			// group 2 href and group 3 a.html.
			MatchCollection matches = Regex.Matches(knot.Text.Substring(knot.TagName.Length + 1), @"(([a-z_]+[a-z0-9_\-]*[a-z_0-9]+|[a-z_]+[a-z_0-9]*)\s*=\s*([^>""\s']*[^>""\s\/']))[>""\s\/]|(([a-z_]+[a-z0-9_\-]*[a-z_0-9]+|[a-z_]+[a-z_0-9]*)\s*=\s*""([^""]*)"")|(([a-z_]+[a-z0-9_\-]*[a-z_0-9]+|[a-z_]+[a-z_0-9]*)\s*=\s*'([^']*)')|(((([a-z_]+[a-z0-9_\-]*[a-z_0-9]+|[a-z_]+[a-z_0-9]*))))", RegexOptions.IgnoreCase);
			for(int m=0;m<matches.Count;m++)
			{
				HTMLAttr A = new HTMLAttr();
				// Checks the first group of each alternative (1, 4, 7, 10); the first non-empty
				// one supplies Full, Name and Value, and setting i to 11 ends the scan.
				for(int i=1; i < 11; i+=3)
				{
					if(matches[m].Groups[i].Value != "")
					{
						A.Full  = matches[m].Groups[i+0].Value;
						A.Name  = matches[m].Groups[i+1].Value;
						A.Value = matches[m].Groups[i+2].Value;
						i=11;
					}
				}
				List.Add( A );
			}
		}

		public int Add(HTMLAttr value) 
		{        
			if( value==null ) throw new ArgumentNullException();
			return List.Add(value);
		}

		public void Insert(int index, HTMLAttr value) 
		{        
			if( value==null ) throw new ArgumentNullException();
			List.Insert(index, value);
		}

		public void Remove(HTMLAttr value) 
		{
			if( value==null ) throw new ArgumentNullException();
			List.Remove(value);
		}
        
		public void RemoveAt(int index) { List.RemoveAt(index); }

		public bool Contains(HTMLAttr value)  
		{
			if( value==null ) return false;
				else return List.Contains(value);
		}        
        
		public void Clear() { List.Clear(); }
        
		public int IndexOf(HTMLAttr value) 
		{
			if( value==null ) return -1;
				else return List.IndexOf(value);            
		}    

		public HTMLAttr this[int index] 
		{
			get { return ((HTMLAttr)(List[index])); }
			set 
			{           
				if( value==null ) throw new ArgumentNullException();
				List[index] = value;
			}
		}

		public HTMLAttr GetByName(string Name)
		{
			for(int i=0;i<List.Count;i++)
			{
				HTMLAttr Attr=(HTMLAttr)List[i];
				// Ignores case by upper-casing both sides; the first attribute in list order wins,
				// and null means no match.
				if(Attr.Name.ToUpper()==Name.ToUpper()) return Attr;
			}
			return null;
		}

		public HTMLAttr GetByValue(string Value)
		{
			for(int i=0;i<List.Count;i++)
			{
				HTMLAttr Attr=(HTMLAttr)List[i];
				// Same scan as GetByName, but compares values.
				if(Attr.Value.ToUpper()==Value.ToUpper()) return Attr;
			}
			return null;
		}

		////////////////////////////////
		// interface 
		////////////////////////////////

		public bool IsSynchronized { get { return List.IsSynchronized; } }
        
		public int Count { get { return List.Count; } }        
		public void CopyTo(Array array, int index) { List.CopyTo(array, index); }

		public object SyncRoot { get { return List.SyncRoot; } }	
        
		public IEnumerator GetEnumerator() { return List.GetEnumerator(); }

		public bool IsReadOnly { get { return false; } }

		object IList.this[int index] 
		{
			get { return this[index]; }
			set 
			{           
				if( value== null ) throw new ArgumentNullException();
				if( !(value is HTMLAttr) ) throw new ArgumentException();
				this[index] = (HTMLAttr)value;
			}
		}

		void IList.Insert(int index, object value) 
		{        
			if( value==null ) throw new ArgumentNullException();
			if( !(value is HTMLAttr) ) throw new ArgumentException();
			Insert(index, (HTMLAttr)value);
		}

		void IList.Remove(object value) 
		{
			if( value==null ) throw new ArgumentNullException();
			if( !(value is HTMLAttr) ) throw new ArgumentException();
			Remove((HTMLAttr)value);
		}

		bool IList.Contains(object value)  
		{
			if( value==null ) return false;
			// An argument that is not an HTMLAttr throws here instead of returning false.
			if( !(value is HTMLAttr) ) throw new ArgumentException();
			return Contains((HTMLAttr)value);
		}
        
		int IList.IndexOf(object value) 
		{
			if( value==null ) return -1;
			if( !(value is HTMLAttr) ) throw new ArgumentException();
			return IndexOf((HTMLAttr)value);
		}
		
		int IList.Add(object value) 
		{        
			// A null argument fails the type test, so it raises ArgumentException rather than
			// ArgumentNullException.
			if( !(value is HTMLAttr) ) throw new ArgumentException();
			return Add((HTMLAttr)value);
		}

		public bool IsFixedSize { get { return false; } }
	}
}
