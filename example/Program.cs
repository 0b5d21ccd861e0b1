using System;
using System.Drawing;
using System.Windows.Forms;

namespace tordeLio.Theme.Example
{
	/// <summary>
	/// Does a caller's part: one form whose Paint handler paints the button in each of the five
	/// states, the top row with text effects on and the bottom row with them off.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main() {
			Form form = new Form();
			form.Text = "tordeLio.Theme";
			form.ClientSize = new Size(530, 80);
			form.Paint += Form_Paint;
			Application.Run(form);
		}

		private static void Form_Paint(object sender, PaintEventArgs e) {
			Form form = (Form)sender;
			for (int row = 0; row < 2; row++) {
				foreach (States state in Enum.GetValues(typeof(States))) {
					MSNLoginButton button = new MSNLoginButton(new Rectangle(10 + (int)state * 104, 10 + row * 35, 96, 25));
					button.DrawTheme(e, state, row == 0, form.BackColor);
					button.DrawText(e, state, state.ToString(), form.Font);
				}
			}
		}
	}
}
