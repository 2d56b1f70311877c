/*
 * Checks HTMLTree parsing on small pages. Each test parses a string, checks that ToString gives it
 * back unchanged, then walks Childs, Next and Prev to check the tree's shape. The cases are
 * nesting, tags whose end tag may be left out, empty tags, script text, stray end tags,
 * ToStringFormat output and reading attributes.
 */
using HTMLParsing;
using Xunit;

namespace OQueryTester.Tests
{
	public class ParserTests
	{
		[Fact]
		public void ParseNestsTagsLinksSiblingsAndGivesTheInputBack()
		{
			string html = "<html><head><title>T</title></head><body><p>a</p> <p>b<b>c</b></p></body></html>";
			HTMLTree tree = HTMLTree.Parse( html );
			Assert.Equal( html, tree.ToString() );
			Assert.Single( tree );
			// HEAD is at index 0 and BODY at 1, and TagName comes back upper case although the
			// page writes it lower.
			HTMLKnot body = tree[0].Childs[1];
			Assert.Equal( "BODY", body.TagName );
			Assert.Equal( 3, body.Childs.Count ); // p, text, p
			Assert.Same( body.Childs[2], body.Childs[0].Next ); // the text between is passed over
			Assert.Same( body.Childs[0], body.Childs[2].Prev );
			Assert.Equal( "</p>", body.Childs[0].CloseTagText );
			Assert.Equal( 2, tree.Content.Count );
			// LoadFrom on a new tree must build the same tree as Parse, sibling links included, so
			// HEAD's Next is BODY.
			HTMLTree loaded = new HTMLTree();
			loaded.LoadFrom( html );
			Assert.Equal( html, loaded.ToString() );
			Assert.Same( loaded[0].Childs[1], loaded[0].Childs[0].Next );
		}

		[Fact]
		public void TrTdLiAndOptionCloseWhenTheNextOneOpensWithinTheirOwnParent()
		{
			string html = "<table><tr><td>a<td><table><tr><td>x<td>y</table><tr><td>c</table><ul><li>1<ul><li>2</ul><li>3</ul><select><option>x<option>y</select><ol><li>1<ol><li>2</ol><li>3</ol>";
			HTMLTree tree = HTMLTree.Parse( html );
			Assert.Equal( html, tree.ToString() );
			HTMLKnot table = tree[0];
			// The second TD opens a new cell rather than nesting in the first, so the first TR
			// holds two TD.
			Assert.Equal( 2, table.Childs.Count );
			Assert.Equal( 2, table.Childs[0].Childs.Count );
			Assert.Equal( 2, table.Childs[0].Childs[1].Childs[0].Childs[0].Childs.Count ); // the inner table's TR
			// LI 3 closes LI 1 in the outer UL, while LI 2, inside the inner UL, leaves LI 1 open.
			Assert.Equal( 2, tree[1].Childs.Count );
			Assert.Equal( "UL", tree[1].Childs[0].Childs[1].TagName ); // LI 1 keeps its inner list
			Assert.Equal( 2, tree[2].Childs.Count );
			Assert.Equal( 4, tree.Count ); // LI 2 stays in the inner OL, LI 3 in the outer one
			Assert.Equal( 2, tree[3].Childs.Count );
		}

		[Fact]
		public void EmptyTagsScriptTextAndStrayEndTags()
		{
			string html = "<p>x<br>y<img src=i.png><input name=q/><hr/></p><script>if(a<b&&c>d)x('</p>');</script></i>end";
			HTMLTree tree = HTMLTree.Parse( html );
			Assert.Equal( html, tree.ToString() );
			// BR, IMG, INPUT and HR take no children, so P holds six knots: x, BR, y, IMG, INPUT
			// and HR.
			Assert.Equal( 6, tree[0].Childs.Count );
			// Script content stays one text knot, so the < and > and the quoted end tag in it open
			// and close nothing.
			Assert.Equal( "if(a<b&&c>d)x('</p>');", tree[1].Childs[0].Text );
			Assert.Equal( KnotType.Text, tree[1].Childs[0].Type );
			// An end tag with nothing open to close becomes a top-level text knot of its own.
			Assert.Equal( KnotType.Text, tree[2].Type );
			Assert.Equal( "</i>", tree[2].Text );
		}

		[Fact]
		public void ToStringFormatIndentsKeepsInlineTagsOnOneLineAndSeparatesItems()
		{
			// Each level indents one tab with CRLF line breaks, while B and A stay on the text's
			// line and the spaces between them are dropped.
			Assert.Equal( "<div>\r\n\t<p>\r\n\t\ta<b>bold</b><a href=x>link</a>\r\n\t</p>\r\n</div>",
				HTMLTree.Parse( "<div><p>a <b>bold</b> <a href=x>link</a></p></div>" ).ToStringFormat() );
			Assert.Equal( "<p>\r\n\ta\r\n</p>\r\n--\r\n<p>\r\n\tb\r\n</p>", OQuery.Run( "<p>a</p><p>b</p>", "p" ).ToStringFormat( "--" ) );
		}

		[Fact]
		public void AttributesOfATag()
		{
			Attributes td = new Attributes( HTMLTree.Parse( "<td width=40 class=\"x y\" title='a b' nowrap>" )[0] );
			// Quotes are stripped, a value keeps its spaces, and an attribute with no value takes
			// its own name as its value.
			Assert.Equal( new[] { "width=40", "class=x y", "title=a b", "nowrap=nowrap" }, Names( td ) );
			// Lookups by name and by value ignore case, and a missing name gives null.
			Assert.Equal( "40", td.GetByName( "WIDTH" ).Value );
			Assert.Equal( "title", td.GetByValue( "A B" ).Name );
			Assert.Null( td.GetByName( "id" ) );
			// The closing slash is not part of the last unquoted value, but slashes inside a value
			// are kept.
			Assert.Equal( new[] { "checked=checked", "name=q" }, Names( new Attributes( HTMLTree.Parse( "<input checked name=q/>" )[0] ) ) );
			Assert.Equal( new[] { "href=/x/y.html", "alt=a" }, Names( new Attributes( HTMLTree.Parse( "<a href=/x/y.html alt=a>" )[0] ) ) );
			Assert.Empty( new Attributes( HTMLTree.Parse( "text" )[0] ) );
		}

		private static string[] Names( Attributes attributes )
		{
			string[] names = new string[attributes.Count];
			for( int i = 0 ; i < names.Length ; i++ ) names[i] = attributes[i].Name + "=" + attributes[i].Value;
			return names;
		}
	}
}
