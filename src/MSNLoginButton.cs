/*
 * Paints a themed button with GDI+ inside a rectangle fixed at construction. DrawTheme runs first:
 * DrawBase fills an outer frame whose colour depends on the state, the text-effects flag is
 * stored, and a per-state body painter draws the interior. DrawText is meant to run afterwards and
 * reads the flag stored by the most recent DrawTheme call, so before any DrawTheme call the text
 * shadows stay off. Normal, MouseOver and Focused share one body, MouseDown shifts the body and
 * text one pixel right and down, and Disabled uses grey tones.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace tordeLio.Theme
{
	public class MSNLoginButton
	{
		/// <summary>
		/// Every drawing call offsets from this rectangle; it is set only in the constructor, so a
		/// control that moves or resizes needs a new instance.
		/// </summary>
		private Rectangle Bounds;
		/// <summary>
		/// Written by DrawTheme and read by DrawText to decide whether to draw a translucent shadow
		/// pass under the text.
		/// </summary>
		private bool TextEffects;

		public MSNLoginButton(Rectangle Owner) {
            Bounds = Owner;
        }

		/// <summary>
		/// Two overlapping fills make a rectangle with one-pixel notched corners: for Bounds
		/// (0,0,100,30) they are (0,1,99,27) and (1,0,97,29).
		/// </summary>
		private void DrawBase(PaintEventArgs e, States state, Color backcolor) {
            Brush b;
            Color bc;

            // The pressed frame draws the notched shape at alpha 64, then the opaque shape one
            // pixel right and down, leaving a faint edge along the top and left.
            if (state == States.MouseDown) {
                bc = Color.FromArgb(64, 7, 66, 131);
                b = new SolidBrush(bc);
                e.Graphics.FillRectangle(b, Bounds.Left, Bounds.Top + 1, Bounds.Width - 1, Bounds.Height - 3);
                e.Graphics.FillRectangle(b, Bounds.Left + 1, Bounds.Top, Bounds.Width - 3, Bounds.Height - 1);
                // The translucent brush is released here because b is reassigned; the last brush
                // from any branch is released after the branches.
                b.Dispose();
                bc = modColorFunctions.cRGB(7, 66, 131);
                b = new SolidBrush(bc);
                e.Graphics.FillRectangle(b, Bounds.Left + 1, Bounds.Top + 2, Bounds.Width - 1, Bounds.Height - 3);
                e.Graphics.FillRectangle(b, Bounds.Left + 2, Bounds.Top + 1, Bounds.Width - 3, Bounds.Height - 1);
            }
            else if (state == States.Disabled) {
                bc = modColorFunctions.cRGB(117, 120, 138);
                b = new SolidBrush(bc);
                e.Graphics.FillRectangle(b, Bounds.Left, Bounds.Top + 1, Bounds.Width - 1, Bounds.Height - 3);
                e.Graphics.FillRectangle(b, Bounds.Left + 1, Bounds.Top, Bounds.Width - 3, Bounds.Height - 1);
            }
            else {
                bc = modColorFunctions.cRGB(7, 66, 131);
                b = new SolidBrush(bc);
                e.Graphics.FillRectangle(b, Bounds.Left, Bounds.Top + 1, Bounds.Width - 1, Bounds.Height - 3);
                e.Graphics.FillRectangle(b, Bounds.Left + 1, Bounds.Top, Bounds.Width - 3, Bounds.Height - 1);
            }
            // Every branch assigns b, so this always releases the brush from whichever branch ran.
            b.Dispose();

        }

		/// <summary>
		/// Grey body: a darker fill, a lighter fill inset one more pixel on each side, and one
		/// divider line near the bottom.
		/// </summary>
		private void DrawDisabledButtonBody(PaintEventArgs e) {
			SolidBrush b = new SolidBrush(modColorFunctions.cRGB(176, 178, 191));
			e.Graphics.FillRectangle(b, Bounds.Left + 1, Bounds.Top + 1, Bounds.Width - 3, Bounds.Height - 3);
			b.Dispose();
			b = new SolidBrush(modColorFunctions.cRGB(224, 226, 236));
			e.Graphics.FillRectangle(b, Bounds.Left + 2, Bounds.Top + 2, Bounds.Width - 5, Bounds.Height - 5);
			b.Dispose();
			Pen p = new Pen(modColorFunctions.cRGB(194, 197, 209));
			float left = Bounds.Left + 2;
			// With Top 0 and Height 30 the line sits at y 26, inside the inner fill, which ends at
			// y 27.
			float line = (Bounds.Top + Bounds.Height) - 4;

			e.Graphics.DrawLine(p, left, line, Bounds.Left + Bounds.Width - 3, line);
			p.Dispose();
		}
		
		private void DrawFocusButtonBody(PaintEventArgs e) {
			DrawButtonBody(e);
		}

		/// <summary>
		/// Same layout as DrawButtonBody moved one pixel right and down, with a blue outer fill
		/// instead of orange, so it lines up with the shifted pressed frame from DrawBase.
		/// </summary>
		private void DrawDownButtonBody(PaintEventArgs e) {
			Color c1;
			Color c2;
			ColorBlend cb;
			LinearGradientBrush b;
			Brush solid = new SolidBrush(modColorFunctions.cRGB(123, 140, 196));
			e.Graphics.FillRectangle(solid, Bounds.Left + 2, Bounds.Top + 2, Bounds.Width - 3, Bounds.Height - 3);
			solid.Dispose();
			solid = new SolidBrush(Color.White);
			e.Graphics.FillRectangle(solid, Bounds.Left + 3, Bounds.Top + 3, Bounds.Width - 5, Bounds.Height - 5);
			solid.Dispose();
			c1 = Color.White;
			c2 = modColorFunctions.cRGB(218, 225, 252);
			// Both points have x 0, so the gradient runs only vertically.
			b = new LinearGradientBrush(new Point(0, Bounds.Top + 3), new Point(0, Bounds.Top + Bounds.Height - 2), c1, c2);
			cb = new ColorBlend();
			cb.Colors = new Color[] { c1, c1, c2 };
			// The middle stop keeps pure white for about two pixels before fading. With Height 30
			// it sits at 2/27 ≈ 0.074, and Height must exceed 3 so the divisor is not zero.
			cb.Positions = new float[] { 0, (float)(2d / (Bounds.Height - 3)), 1 };
			b.InterpolationColors = cb;
			b.GammaCorrection = true;
			e.Graphics.FillRectangle(b, Bounds.Left + 5, Bounds.Top + 5, Bounds.Width - 10, Bounds.Height - 7);
			b.Dispose();

			using (Pen p = new Pen(modColorFunctions.cRGB(186, 201, 245))) e.Graphics.DrawLine(p, Bounds.Left + Bounds.Width - 3, Bounds.Top + 4, Bounds.Left + Bounds.Width - 3, Bounds.Top + Bounds.Height - 3);
			

			float curl = Bounds.Left + 3;
			float line = Bounds.Top + Bounds.Height - 2;
			// Quarter of the usable width: Width 100 gives pw 24.
			float pw = (float)((Bounds.Width - 4) / 4d);

			// Every segment ends at the same right edge. Each later segment overdraws the right
			// part of the one before it, leaving four colour bands pw wide. With Left 0 and Width
			// 100 they start at x 3, 27, 51 and 75 and end at 97.
			using (Pen p = new Pen(modColorFunctions.cRGB(249, 172, 20))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(152, 53, 3))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(7, 80, 143))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(17, 147, 49))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);

			// A second row one pixel higher repeats the four bands in lighter tints.
			curl = Bounds.Left + 3;
			line = line - 1;
			using (Pen p = new Pen(modColorFunctions.cRGB(251, 181, 42))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(236, 112, 102))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(39, 119, 209))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(36, 190, 74))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
		}
	
		private void DrawOverButtonBody(PaintEventArgs e) {
			DrawButtonBody(e);
		}

		/// <summary>
		/// Shared body for Normal, MouseOver and Focused: an orange outer fill, a white inner fill,
		/// an inset vertical gradient, a pale vertical line near the right edge, and two rows of
		/// colour bands along the bottom.
		/// </summary>
		private void DrawButtonBody(PaintEventArgs e) {
			Color c1;
			Color c2;
			ColorBlend cb;
			LinearGradientBrush b;
			Brush solid = new SolidBrush(modColorFunctions.cRGB(238, 163, 53));
			e.Graphics.FillRectangle(solid, Bounds.Left + 1, Bounds.Top + 1, Bounds.Width - 3, Bounds.Height - 3);
			solid.Dispose();
			solid = new SolidBrush(Color.White);
			e.Graphics.FillRectangle(solid, Bounds.Left + 2, Bounds.Top + 2, Bounds.Width - 5, Bounds.Height - 5);
			solid.Dispose();
			c1 = Color.White;
			c2 = modColorFunctions.cRGB(218, 225, 252);
			b = new LinearGradientBrush(new Point(0, Bounds.Top + 2), new Point(0, Bounds.Top + Bounds.Height - 3), c1, c2);
			cb = new ColorBlend();
			cb.Colors = new Color[] { c1, c1, c2 };
			cb.Positions = new float[] { 0, (float)(2d / (Bounds.Height - 3)), 1 };
			b.InterpolationColors = cb;
			b.GammaCorrection = true;
			// The gradient is narrower than the white fill (Width - 10 against Width - 5), so a
			// white margin stays visible around it.
			e.Graphics.FillRectangle(b, Bounds.Left + 4, Bounds.Top + 4, Bounds.Width - 10, Bounds.Height - 7);
			b.Dispose();

			// This light line runs inside the right edge from just below the top to just above the
			// band rows.
			using (Pen p = new Pen(modColorFunctions.cRGB(186, 201, 245))) e.Graphics.DrawLine(p, Bounds.Left + Bounds.Width - 4, Bounds.Top + 3, Bounds.Left + Bounds.Width - 4, Bounds.Top + Bounds.Height - 4);
			
			float curl = Bounds.Left + 2;
			float line = Bounds.Top + Bounds.Height - 3;
			float pw = (float)((Bounds.Width - 4) / 4d);

			using (Pen p = new Pen(modColorFunctions.cRGB(249, 172, 20))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(152, 53, 3))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(7, 80, 143))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(17, 147, 49))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);

			curl = Bounds.Left + 2;
			line = line - 1;
			using (Pen p = new Pen(modColorFunctions.cRGB(251, 181, 42))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(236, 112, 102))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(39, 119, 209))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
			curl = curl + pw;
			using (Pen p = new Pen(modColorFunctions.cRGB(36, 190, 74))) e.Graphics.DrawLine(p, curl, line, Bounds.Left + Bounds.Width - 3, line);
		}
	
		/// <summary>
		/// The frame is painted first so the body covers its interior. For a state not listed here,
		/// only the frame is drawn, in the normal colour.
		/// </summary>
		public void DrawTheme(PaintEventArgs e, States state, bool textfx, Color backcolor) {
			DrawBase(e, state, backcolor);
			TextEffects = textfx;
			if (state == States.Normal) DrawButtonBody(e);
			else if (state == States.MouseOver) DrawOverButtonBody(e);
			else if (state == States.Focused) DrawFocusButtonBody(e);
			else if (state == States.MouseDown) DrawDownButtonBody(e);
			else if (state == States.Disabled) DrawDisabledButtonBody(e);
		}

		/// <summary>
		/// Draws centred text clipped to the button and trimmed with an ellipsis. The text origin
		/// follows the body shift: +2 normally, +3 when pressed. With effects on, a translucent
		/// copy one pixel lower and to the right is drawn first as a shadow. The return value is
		/// always null.
		/// </summary>
		public object DrawText(PaintEventArgs e, States s, string text, Font font) {
			Brush b;
			
			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			sf.Alignment = StringAlignment.Center;
			sf.Trimming = StringTrimming.EllipsisCharacter;
			SizeF size;
			size = e.Graphics.MeasureString(text, font, new SizeF(Bounds.Width - 2, Bounds.Height - 2), sf);
			text += "                    ";
			if (s == States.MouseDown) {
				if (TextEffects) {
					b = new SolidBrush(Color.FromArgb(64, modColorFunctions.cRGB(100, 127, 205)));
					// Pressed shadow sits at +4, one pixel beyond the pressed text at +3.
					e.Graphics.DrawString(text, font, b, new RectangleF(Bounds.Left + 4, Bounds.Top + 4, Bounds.Width - 5, Bounds.Height - 2), sf);
					b.Dispose();
				}
				b = new SolidBrush(modColorFunctions.cRGB(100, 127, 205));
				e.Graphics.DrawString(text, font, b, new RectangleF(Bounds.Left + 3, Bounds.Top + 3, Bounds.Width - 5, Bounds.Height - 2), sf);
			}
			else if (s == States.Disabled) {
				b = new SolidBrush(modColorFunctions.cRGB(117, 120, 138));
				e.Graphics.DrawString(text, font, b, new RectangleF(Bounds.Left + 2, Bounds.Top + 2, Bounds.Width - 5, Bounds.Height - 2), sf);
			}
			else if (s == States.MouseOver) {
				if (TextEffects) {
					b = new SolidBrush(Color.FromArgb(64, modColorFunctions.cRGB(100, 127, 205)));
					e.Graphics.DrawString(text, font, b, new RectangleF(Bounds.Left + 3, Bounds.Top + 3, Bounds.Width - 5, Bounds.Height - 2), sf);
					b.Dispose();
				}
				b = new SolidBrush(modColorFunctions.cRGB(100, 127, 205));
				e.Graphics.DrawString(text, font, b, new RectangleF(Bounds.Left + 2, Bounds.Top + 2, Bounds.Width - 5, Bounds.Height - 2), sf);
			}
			else {
				if (TextEffects) {
					// Normal and Focused text use a darker blue than the pressed and hover text.
					b = new SolidBrush(Color.FromArgb(64, modColorFunctions.cRGB(47, 74, 143)));
					e.Graphics.DrawString(text, font, b, new RectangleF(Bounds.Left + 3, Bounds.Top + 3, Bounds.Width - 5, Bounds.Height - 2), sf);
					b.Dispose();
				}
				b = new SolidBrush(modColorFunctions.cRGB(47, 74, 143));
				e.Graphics.DrawString(text, font, b, new RectangleF(Bounds.Left + 2, Bounds.Top + 2, Bounds.Width - 5, Bounds.Height - 2), sf);
			}
			// Releases the main text brush from whichever branch ran; the shadow brushes are
			// released inside their own blocks.
			b.Dispose();
			sf.Dispose();

			return null;
        }
    }
}
