/*
 * Checks OQuery selectors against one fixed page. Find joins the opening text of each found tag
 * with spaces, so each expectation lists tags in page order. The tests cover selectors, levels,
 * position filters, has and not, groups, sibling steps, the & join, validity, running a query on
 * different inputs, and SpeedTester's timing.
 */
using System.Collections.Generic;
using HTMLParsing;
using Xunit;

namespace OQueryTester.Tests
{
	public class QueryTests
	{
		private const string Page = "<div id=main class=\"box wide\"><ul><li class=item>1</li><li class=\"item first\">2</li><li>3</li></ul><p><a href=\"http://x.org/a.html\">x</a></p></div><table><tr><td width=40>a<td width=50><span>s</span></table>";

		/// <summary>
		/// The tags that the query finds on the page, as the window runs it
		/// </summary>
		private static string Find( string query )
		{
			List<string> found = new List<string>();
			foreach( HTMLKnot knot in OQuery.Run( Page, query ) ) found.Add( knot.Text );
			return string.Join( " ", found );
		}

		[Fact]
		public void SelectorsFindTagsByNameClassIdAndAttribute()
		{
			Assert.Equal( "<li class=item> <li class=\"item first\"> <li>", Find( "LI" ) );
			// A class selector matches one whole word of the class list, so .item finds both items
			// and .wide the second word of "box wide".
			Assert.Equal( "<li class=item> <li class=\"item first\">", Find( ".item" ) );
			Assert.Equal( "<div id=main class=\"box wide\">", Find( "#main" ) );
			Assert.Equal( "<div id=main class=\"box wide\">", Find( ".wide" ) );
			Assert.Equal( "<td width=40>", Find( "[width=40]" ) );
			Assert.Equal( "<td width=50>", Find( "[width='50']" ) );
			Assert.Equal( "<a href=\"http://x.org/a.html\">", Find( "[href^=http]" ) );
			Assert.Equal( "<a href=\"http://x.org/a.html\">", Find( "[href*=x.org]" ) );
			Assert.Equal( "<a href=\"http://x.org/a.html\">", Find( "[href$=html]" ) );
			// Prefix, suffix and equality must match in place, and .ite is not a whole class word,
			// so all four find nothing.
			Assert.Equal( "", Find( "[href^=html]" ) + Find( "[href$=http]" ) + Find( "[width=4]" ) + Find( ".ite" ) );
			// a value is matched as it is written and within its own attribute, a name only as a whole
			string tags = "<input name=\"items[]\" title=b><a href=\"/\" title=\"Home\" bgcolor=red classid=main subclass=item>";
			Assert.Single( OQuery.Run( tags, "[name=\"items[]\"]" ) );
			Assert.Empty( OQuery.Run( tags, "[title*=a|b],[href*=Home],[color=red],#main,.item" ) );
		}

		[Fact]
		public void LevelsAllChildrenTopLevelAndDescendants()
		{
			// DIV, UL, three LI, P, A, TABLE, TR, two TD and SPAN make 12, so text knots are not
			// counted.
			Assert.Equal( 12, OQuery.Run( Page, "*" ).Count );
			Assert.Equal( "<ul>", Find( "div>ul" ) );
			// > takes direct children only, and LI is a grandchild of DIV, while a space takes any
			// descendant.
			Assert.Equal( "", Find( "div>li" ) );
			Assert.Equal( "<li class=item> <li class=\"item first\"> <li>", Find( "div li" ) );
			Assert.Equal( "<div id=main class=\"box wide\"> <table>", Find( "^" ) );
			Assert.Equal( "", Find( "^li" ) );
		}

		[Fact]
		public void PositionFilters()
		{
			Assert.Equal( "<li class=item>", Find( "li:first" ) );
			Assert.Equal( "<li>", Find( "li:last" ) );
			Assert.Equal( "<td width=50>", Find( "span:parent" ) );
			// Positions count from 1, and negative ones count from the end.
			Assert.Equal( "<li class=\"item first\">", Find( "li:eq(2)" ) );
			Assert.Equal( "<li>", Find( "li:eq(-1)" ) );
			Assert.Equal( "<li class=item> <li class=\"item first\">", Find( "li:range(1,2)" ) );
			Assert.Equal( "<li class=\"item first\"> <li>", Find( "li:range(-1,-2)" ) );
			// gt and lt keep the given position too: gt(2) gives the second and third LI, lt(2)
			// the first and second.
			Assert.Equal( "<li class=\"item first\"> <li>", Find( "li:gt(2)" ) );
			Assert.Equal( "<li class=item> <li class=\"item first\">", Find( "li:lt(2)" ) );
		}

		[Fact]
		public void PositionFiltersPastTheEndFindNothingAndParentsAreNotRepeated()
		{
			// With three LI, positions 4, -4 and lt(0) find nothing, and P holds no LI for first
			// or last to pick.
			Assert.Equal( "", Find( "li:eq(4)" ) + Find( "li:eq(-4)" ) + Find( "li:gt(4)" ) + Find( "li:lt(0)" ) + Find( "p li:first" ) + Find( "p li:last" ) );
			// The three LI share one UL, which is given once.
			Assert.Equal( "<ul>", Find( "li:parent" ) );
		}

		[Fact]
		public void HasNotAndBrackets()
		{
			Assert.Equal( "<td width=50>", Find( "td:has(span)" ) );
			Assert.Equal( "", Find( "div:has(span)" ) );
			Assert.Equal( "<li>", Find( "li:not(.item)" ) );
			// The brackets group both lists first, so last picks the final match of all of them.
			Assert.Equal( "<td width=50>", Find( "(li,td):last" ) );
		}

		[Fact]
		public void FunctionsNestAndMustBeClosed()
		{
			// Only one of these two finds the DIV, since the joined result shows it once.
			Assert.Equal( "<div id=main class=\"box wide\">", Find( "div:has(^ul)" ) + Find( "div:has(^li)" ) );
			Assert.Equal( "<div id=main class=\"box wide\">", Find( "div:has(ul:has(^li:not(.item)))" ) );
			Assert.False( OQuery.Valid( "li:not(.item" ) );
			Assert.False( OQuery.Valid( "li:has()" ) );
			Assert.False( OQuery.Valid( "(li" ) );
		}

		[Fact]
		public void GroupFollowedByAndPrecededBy()
		{
			// A group gives each tag once in page order, whatever order its parts are written in.
			Assert.Equal( "<li class=item> <li class=\"item first\"> <li> <td width=40> <td width=50>", Find( "td,li,.item" ) );
			// + keeps a tag followed by a matching sibling, and - keeps one preceded by one.
			Assert.Equal( "<li class=item> <li class=\"item first\">", Find( "li+li" ) );
			Assert.Equal( "<li class=\"item first\"> <li>", Find( "li-li" ) );
			Assert.False( OQuery.Valid( "li," ) );
		}

		[Fact]
		public void AndJoinsTwoFiltersOnTheSameTags()
		{
			Assert.True( OQuery.Valid( "li&.item" ) );
			Assert.Equal( "<li class=item> <li class=\"item first\">", Find( "li&.item" ) );
			Assert.Equal( Find( "li&.item" ), Find( "li & .item" ) );
			// Inside not, & tests the attribute on the same TD, so only the TD whose width is not
			// 40 remains.
			Assert.Equal( "<td width=50>", Find( "td:not(&[width=40])" ) );
		}

		[Fact]
		public void ValidParseAndRunOnAStringATreeAKnotOrAQueryBuiltByHand()
		{
			Assert.True( OQuery.Valid( "td:has(^a),td:has(^input)" ) );
			Assert.False( OQuery.Valid( "li:bogus" ) );
			OQuery query = OQuery.Parse( "ul>li:last" );
			HTMLTree tree = HTMLTree.Parse( Page );
			Assert.Equal( "<li>", query.Run( Page )[0].Text );
			// Run on a tree or a knot gives back the tree's own knots.
			Assert.Same( tree[0].Childs[0].Childs[2], query.Run( tree )[0] );
			Assert.Same( tree[0].Childs[0].Childs[2], query.Run( tree[0] )[0] );
			OQuery hand = new OQuery();
			hand.Add( new QEasyLevel( Level.All ) );
			hand.Add( new QEasyTag( "td" ) );
			hand.Add( new QEasyParam( "width", Operator.Eq, "50" ) );
			Assert.Equal( "<td width=50>", OQuery.Run( Page, hand )[0].Text );
		}

		[Fact]
		public void SpeedTesterGivesTheMeanTimeOfItsOperation()
		{
			// With no operation hooked up, Run gives 0, which holds only because the window
			// fixture removes its handler when done.
			Assert.Equal( 0, SpeedTester.Run( 3 ) );
			int runs = 0;
			SpeedTester.TestOperationHandler operation = delegate { runs++; System.Threading.Thread.Sleep( 20 ); };
			SpeedTester.TestOperation += operation;
			try
			{
				Assert.Equal( 0, SpeedTester.Run( 0 ) );
				Assert.Equal( 0, runs );
				// Three calls of a 20 ms operation give a mean near 20 ms.
				Assert.InRange( SpeedTester.Run( 3 ), 19, 50 );
				Assert.Equal( 3, runs );
			}
			finally
			{
				// The static event is shared, so it is left without this handler for the other
				// tests.
				SpeedTester.TestOperation -= operation;
			}
		}
	}
}
