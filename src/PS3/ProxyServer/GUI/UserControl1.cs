using System.Windows.Forms;

namespace PS3.ProxyServer.GUI
{
	/// <summary>
	/// One row of the patch table: the path on the console and the patch it is replaced with.
	/// </summary>
	public class UserControl1 : UserControl
	{
		public UserControl1()
		{
			this.textBox1 = new TextBox();
			this.textBox2 = new TextBox();
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.Size = new System.Drawing.Size(280, 20);
			this.textBox2.Location = new System.Drawing.Point(285, 0);
			this.textBox2.Size = new System.Drawing.Size(280, 20);
			base.Controls.Add(this.textBox1);
			base.Controls.Add(this.textBox2);
			base.Size = new System.Drawing.Size(565, 20);
		}

		public TextBox textBox1;

		public TextBox textBox2;
	}
}
