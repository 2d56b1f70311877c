/*
 * Drives the tester window itself. A class fixture starts Form1 on its own STA thread with a
 * message loop, and each test moves its work onto that thread with Invoke. Private controls and
 * key handlers are reached by reflection. Enter types a query, presses Enter, and from a timer
 * records and closes each window that opened. The fixture's Dispose closes the form and takes its
 * operation off SpeedTester.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using HTMLParsing;
using XML_REG_HTML_parser;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OQueryTester.Tests
{
	/// <summary>
	/// The OQuery-tester window, run on a thread of its own as Main runs it
	/// </summary>
	public class WindowTests : IClassFixture<WindowTests.Window>
	{
		public class Window : IDisposable
		{
			public Form1 Form;
			private readonly Thread thread;
			public Window()
			{
				ManualResetEvent shown = new ManualResetEvent( false );
				// Form1 is created on the new thread so that its controls belong to the thread
				// that runs their loop.
				thread = new Thread( () =>
				{
					Form = new Form1();
					Form.Shown += delegate { shown.Set(); };
					Application.Run( Form );
				} );
				thread.SetApartmentState( ApartmentState.STA );
				thread.Start();
				// Waiting for Shown keeps tests from touching the form before it is up.
				shown.WaitOne();
			}
			public void Dispose()
			{
				// Close must run on the form's own thread, and Join then waits for Application.Run
				// to return.
				Form.Invoke( (MethodInvoker)Form.Close );
				thread.Join();
				// as at the program's end, its operation leaves SpeedTester
				SpeedTester.TestOperation -= (SpeedTester.TestOperationHandler)Delegate.CreateDelegate( typeof( SpeedTester.TestOperationHandler ), Form, "SpeedTester_TestOperation" );
			}
		}

		private readonly Form1 form;
		public WindowTests( Window window )
		{
			form = window.Form;
		}

		private static object Field( object owner, string name )
		{
			return owner.GetType().GetField( name, BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( owner );
		}

		private static void Key( object owner, string handler, Keys key )
		{
			// Calls the private handler directly with a null sender, as if the key had gone to the
			// control.
			owner.GetType().GetMethod( handler, BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( owner, new object[] { null, new KeyEventArgs( key ) } );
		}

		/// <summary>
		/// Types the query, presses Enter and gives each window that opened over the form: its type, title and text (Mono's message box keeps its text in msgbox_text)
		/// </summary>
		private List<string[]> Enter( string query )
		{
			List<string[]> opened = new List<string[]>();
			form.Invoke( (MethodInvoker)delegate
			{
				( (ComboBox)Field( form, "comboBox1" ) ).Text = query;
				// Pressing Enter does not return while the opened window is up, so a timer started
				// beforehand is what ticks inside it to read and close it.
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 200;
				timer.Tick += delegate
				{
					List<Form> open = new List<Form>();
					foreach( Form f in Application.OpenForms ) if( f != form ) open.Add( f );
					foreach( Form f in open )
					{
						Form2 results = f as Form2;
						opened.Add( new string[] { f.GetType().Name, f.Text, results == null ? (string)Field( f, "msgbox_text" ) : results.textBox1.Text } );
						// The first result window is closed through its own Escape handler, which
						// the test checks, and any other window is closed directly.
						if( results != null && opened.Count == 1 ) Key( results, "textBox1_KeyDown", Keys.Escape );
						else f.Close();
					}
				};
				timer.Start();
				Key( form, "comboBox1_KeyDown", Keys.Enter );
				timer.Dispose();
			} );
			return opened;
		}

		[Fact]
		public void OpensWithTheSamplePageAndTheExampleQueries()
		{
			form.Invoke( (MethodInvoker)delegate
			{
				Assert.StartsWith( "<!DOCTYPE HTML", ( (TextBox)Field( form, "textBox1" ) ).Text );
				ComboBox box = (ComboBox)Field( form, "comboBox1" );
				Assert.Equal( 6, box.Items.Count );
				Assert.Equal( "(*a,*ul)[id*=\"\"]:last", box.Text );
			} );
		}

		[Fact]
		public void EnterShowsTheFoundTagsAndEscapeClosesThem()
		{
			List<string[]> opened = Enter( "div" );
			Assert.Single( opened ); // Escape closed it at once
			Assert.Equal( "Form2", opened[0][0] );
			Assert.StartsWith( "Найдено: 2, Время выполнения: ", opened[0][1] );
			Assert.EndsWith( " мс", opened[0][1] );
			// Found tags are joined with a line of dashes between them.
			string[] found = Regex.Split( opened[0][2], "\r\n-+\r\n" );
			Assert.Equal( 2, found.Length );
			Assert.StartsWith( "<DIV class=text>", found[0] );
			Assert.StartsWith( "<DIV>\r\n\t<A class=link", found[1] );
		}

		[Fact]
		public void ABadQueryGivesAMessageAndNoResults()
		{
			List<string[]> opened = Enter( "li:bogus" );
			Assert.Single( opened );
			Assert.NotEqual( "Form2", opened[0][0] );
			Assert.Equal( "Не правильное выражение!", opened[0][2] );
		}
	}
}
