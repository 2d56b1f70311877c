/*
 * Shows query results read-only in a window that the caller fills through the public text box;
 * pressing Escape in that box closes the window.
 */
using System.Drawing;
using System.Windows.Forms;
namespace XML_REG_HTML_parser
{
	/// <summary>
	/// Окно результатов
	/// </summary>
	public class Form2 : Form
	{
		public TextBox textBox1;
		private System.ComponentModel.Container components = null;
		public Form2()
		{
			InitializeComponent();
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
			this.SuspendLayout();
			// textBox1
			this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textBox1.BackColor = Color.White;
			this.textBox1.Font = new Font( "Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.textBox1.Location = new Point( 0, 0 );
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = ScrollBars.Both;
			this.textBox1.Size = new Size( 792, 576 );
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "";
			this.textBox1.WordWrap = false;
			this.textBox1.KeyDown += new KeyEventHandler( this.textBox1_KeyDown );
			// Form2
			this.AutoScaleBaseSize = new Size( 5, 13 );
			this.ClientSize = new Size( 792, 573 );
			this.Controls.Add( this.textBox1 );
			this.MinimizeBox = false;
			this.Name = "Form2";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Результаты";
			this.ResumeLayout( false );
		}
		private void textBox1_KeyDown( object sender, KeyEventArgs e )
		{
			if( e.KeyCode == Keys.Escape )
			{
				Close();
			}
		}
	}
}
