/*
 * Runs a small tester window. The large text box holds an HTML page and the combo box holds a
 * query. Pressing Enter in the combo box runs the query against the page through the static
 * SpeedTester event, which calls back into this form. The resulting tree and the elapsed time are
 * then shown together in a modal Form2.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HTMLParsing;
namespace XML_REG_HTML_parser
{
	/// <summary>
	/// Окно для проверки запросов к HTML
	/// </summary>
	public class Form1 : Form
	{
		private TextBox textBox1;
		private ComboBox comboBox1;
		private string m_str;
		private string m_exp;
		private System.ComponentModel.Container components = null;
		private HTMLTree res = new HTMLTree();
		public Form1()
		{
			InitializeComponent();
			// The subscription must exist before Parse calls SpeedTester.Run, which returns 0
			// without running anything when the event has no handler; res would then keep its
			// previous tree.
			SpeedTester.TestOperation += new SpeedTester.TestOperationHandler( SpeedTester_TestOperation );
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.textBox1 = new TextBox();
			this.comboBox1 = new ComboBox();
			this.SuspendLayout();
			// textBox1
			this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textBox1.BackColor = Color.White;
			this.textBox1.Font = new Font( "Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.textBox1.Location = new Point( 8, 8 );
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = ScrollBars.Both;
			this.textBox1.Size = new Size( 904, 585 );
			this.textBox1.TabIndex = 1;
			this.textBox1.TabStop = false;
			this.textBox1.Text = "";
			this.textBox1.WordWrap = false;
			this.textBox1.KeyDown += new KeyEventHandler( this.textBox1_KeyDown );
			// comboBox1
			this.comboBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.comboBox1.BackColor = Color.Black;
			this.comboBox1.Font = new Font( "Courier New", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.comboBox1.ForeColor = Color.Lime;
			this.comboBox1.Items.AddRange( new object[] {
				"(*a,*ul)[id*=\"\"]:last",
				"td[width^=50]>>span:parent:parent",
				"td:has(^a),td:has(^input)",
				"td:has(^input,^a)",
				"td:has(ul:has(^li))",
				">>>>>>>>"} );
			this.comboBox1.Location = new Point( 8, 609 );
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new Size( 904, 24 );
			this.comboBox1.TabIndex = 0;
			this.comboBox1.KeyDown += new KeyEventHandler( this.comboBox1_KeyDown );
			// Form1
			this.AutoScaleBaseSize = new Size( 5, 13 );
			this.ClientSize = new Size( 920, 645 );
			this.Controls.Add( this.comboBox1 );
			this.Controls.Add( this.textBox1 );
			this.Name = "Form1";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "OQuery-tester";
			this.Load += new EventHandler( this.Form1_Load );
			this.ResumeLayout( false );
		}
		/// <summary>
		/// Точка входа приложения
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run( new Form1() );
		}
		private void Form1_Load( object sender, EventArgs e )
		{
			// Preselects the first sample query and loads a sample page so a query can be tried at
			// once.
			comboBox1.SelectedIndex = 0;
			string html = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\">\r\n<HTML>\r\n\t<HEAD>\r\n\t\t<META http-equiv=Content-Type content=\"text/html;charset=windows-1251\">\r\n\t\t<META http-equiv=\"content-language\" content=\"ru\">\r\n\t\t<META name=\"keywords\" content=\"чат, интернет радио\">\r\n\t\t<META name=\"description\" content=\"Тюркоязычный ЧАТ\">\r\n\t\t<TITLE>Татарское Интернет Радио</TITLE>\r\n\t\t<STYLE type=\"text/css\">\r\n\t\t\t.text{text-align:normal; color:black; font-family:Tahoma; font-size:12px; cursor:default; }\r\n\t\t\t.link{text-align:center; color:#004488; font-family:Tahoma; font-size:12px; text-decoration:underline;}\r\n\t\t\t.link:hover{text-align:center; color:#004488; font-family:Tahoma;font-size:12px; text-decoration:none;}\r\n\t\t\tbody{margin:8px 8px 0px 8px;}\r\n\t\t</STYLE>\r\n\t\t<LINK rel=\"SHORTCUT ICON\" href=\"/favicon.ico\">\r\n\t</HEAD>\r\n\t<BODY bgcolor=#f9ecdb>\r\n\t<TABLE style=\"height:100%;width:100%;margin:0px;padding:0px;\">\r\n\t\t<TR>\r\n\t\t\t<TD>\r\n\t\t\t\t<CENTER>\r\n\t\t\t\t\t<OBJECT classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0\" id=\"1\" width=\"256\" height=\"64\">\r\n\t\t\t\t\t\t<PARAM name=\"allowScriptAccess\" value=\"sameDomain\"/>\r\n\t\t\t\t\t\t<PARAM name=\"movie\" value=\"http://radio.example/flash/player.php\"/>\r\n\t\t\t\t\t\t<PARAM name=\"quality\" value=\"high\"/>\r\n\t\t\t\t\t\t<PARAM name=\"bgcolor\" value=\"F5DFBB\"/>\r\n\t\t\t\t\t\t<EMBED src=\"http://radio.example/flash/player.php\" quality=\"high\" bgcolor=\"F5DFBB\" width=\"256\" height=\"64\" swLiveConnect=true id=\"1\" name=\"1\" allowScriptAccess=\"sameDomain\" type=\"application/x-shockwave-flash\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\"/>\r\n\t\t\t\t\t</OBJECT>\r\n\t\t\t\t\t<BR/>\r\n\t\t\t\t\t<DIV class=text>Чтобы послушать радио, включите колонки и нажмите PLAY</DIV>\r\n\t\t\t\t\t<DIV><A class=link target=_blank href=\"http://chat.radio.example\">Прямой эфир</A></DIV>\r\n\t\t\t\t</CENTER>\r\n\t</TABLE>\r\n\t</BODY>\r\n</HTML>";
			textBox1.Text = html;
		}
		/// <summary>
		/// Выполнение запроса и показ результатов
		/// </summary>
		private void Parse()
		{
			// Invalid expressions stop here with a message, so OQuery.Run is only reached with a
			// valid one.
			if( OQuery.Valid( m_exp ) )
			{
				// Runs the query once through the event; the value is elapsed ticks divided by
				// 10,000 ticks per millisecond, e.g. 25,000 ticks give 2.5 ms.
				double time = SpeedTester.Run( 1 );
				Form2 form = new Form2();
				form.Text = "Найдено: " + res.Count.ToString() + ", Время выполнения: " + time.ToString() + " мс";
				// At the top level the dash line goes between results, only after a result whose
				// text is not blank.
				form.textBox1.Text = res.ToStringFormat( "----------------------------------------------------------------------------------------------------------------------------------------------------------------------------------" );
				form.ShowDialog();
				// A form shown with ShowDialog is not disposed by closing it, hence the explicit
				// call once the window closes.
				form.Dispose();
			}
			else
			{
				MessageBox.Show( "Не правильное выражение!" );
			}
		}
		private void comboBox1_KeyDown( object sender, KeyEventArgs e )
		{
			if( e.KeyCode == Keys.Enter )
			{
				// Both fields are read by SpeedTester_TestOperation, so they must be set before
				// Parse starts the timed run.
				m_str = textBox1.Text;
				m_exp = comboBox1.Text;
				Parse();
			}
		}
		private void SpeedTester_TestOperation()
		{
			res = OQuery.Run( m_str, m_exp );
		}
		private void textBox1_KeyDown( object sender, KeyEventArgs e )
		{
		}
	}
}
