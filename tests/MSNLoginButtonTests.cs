/*
 * Tests MSNLoginButton by painting it into an off-screen bitmap through a PaintEventArgs, then
 * checking pixel colours at fixed points or comparing two bitmaps to find what a call changed.
 * Paint builds each picture, At reads one pixel relative to Box, and Changed returns the bounds of
 * the pixels that differ, optionally only those of one colour. Every test paints fresh bitmaps, so
 * tests share only the static box, colours and font.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace tordeLio.Theme.Tests
{
	/// <summary>
	/// Paints on a Bitmap the way a control's Paint handler does, and reads the pixels back.
	/// Colours are written as 0xRRGGBB.
	/// </summary>
	public class MSNLoginButtonTests
	{
		/// <summary>
		/// The bitmap adds 5 pixels past Box's right and bottom edges, making it 94 by 33, so
		/// drawing that reaches just outside the box is still captured.
		/// </summary>
		private static readonly Rectangle Box = new Rectangle(5, 5, 84, 23);
		/// <summary>
		/// Magenta is what Paint clears to and passes as the back colour, so an untouched pixel
		/// reads 0xFF00FF.
		/// </summary>
		private const int Back = 0xFF00FF;
		private const int Frame = 0x074283;
		private static readonly Font Caption = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);

		private static Bitmap Paint(States state, bool textfx, string text) {
			Bitmap bmp = new Bitmap(Box.Right + 5, Box.Bottom + 5);
			using (Graphics g = Graphics.FromImage(bmp)) {
				g.Clear(Color.Magenta);
				PaintEventArgs e = new PaintEventArgs(g, Box);
				MSNLoginButton button = new MSNLoginButton(Box);
				button.DrawTheme(e, state, textfx, Color.Magenta);
				if (text != null) button.DrawText(e, state, text, Caption);
			}
			return bmp;
		}

		// The colour at (x, y) inside Box.
		private static int At(Bitmap bmp, int x, int y) {
			// Masking off the alpha byte lets the result compare directly with the 0xRRGGBB
			// constants.
			return bmp.GetPixel(Box.Left + x, Box.Top + y).ToArgb() & 0xFFFFFF;
		}

		// The bounds of the pixels that differ between the two pictures and, unless colour is -1, have that colour.
		private static Rectangle Changed(Bitmap before, Bitmap after, int colour) {
			Rectangle found = Rectangle.Empty;
			for (int y = 0; y < after.Height; y++) {
				for (int x = 0; x < after.Width; x++) {
					int c = after.GetPixel(x, y).ToArgb() & 0xFFFFFF;
					// A pixel counts only if it differs from the same pixel before and, when a
					// colour is given, matches it.
					if (c == (before.GetPixel(x, y).ToArgb() & 0xFFFFFF) || (colour != -1 && c != colour)) continue;
					Rectangle pixel = new Rectangle(x, y, 1, 1);
					// Rectangle.Union with the empty seed would stretch the bounds to the origin,
					// so the first pixel replaces it instead.
					found = found.IsEmpty ? pixel : Rectangle.Union(found, pixel);
				}
			}
			return found;
		}

		[Theory]
		[InlineData(States.Normal, 0, Frame, 0xEEA335)]
		[InlineData(States.MouseOver, 0, Frame, 0xEEA335)]
		[InlineData(States.Focused, 0, Frame, 0xEEA335)]
		[InlineData(States.MouseDown, 1, Frame, 0x7B8CC4)]
		[InlineData(States.Disabled, 0, 0x75788A, 0xB0B2BF)]
		public void DrawTheme_PaintsFrameAndRimOfEachState(States state, int shift, int frame, int rim) {
			Bitmap bmp = Paint(state, false, null);
			// With a height of 23, middle is 11.
			int middle = Box.Height / 2;
			Assert.Equal(Back, At(bmp, 0, 0));
			// A shift of 1 expects the MouseDown frame one pixel right and one pixel down from the
			// other states.
			Assert.Equal(frame, At(bmp, shift + 1, shift));
			Assert.Equal(frame, At(bmp, shift, middle));
			Assert.Equal(rim, At(bmp, shift + 1, middle));
		}

		[Fact]
		public void DrawTheme_MouseDownSinksTheFrameOverATranslucentCopy() {
			int middle = Box.Height / 2;
			// In Normal the last column at mid-height is still background; in MouseDown the frame
			// sits there and the left edge shows neither the background nor the frame.
			Assert.Equal(Back, At(Paint(States.Normal, false, null), Box.Width - 1, middle));
			Bitmap down = Paint(States.MouseDown, false, null);
			Assert.Equal(Frame, At(down, Box.Width - 1, middle));
			Assert.NotEqual(Back, At(down, 0, middle));
			Assert.NotEqual(Frame, At(down, 0, middle));
		}

		[Theory]
		[InlineData(States.Normal, 2, 3)]
		[InlineData(States.MouseDown, 3, 2)]
		public void DrawTheme_UnderlinesTheBodyWithFourEqualBandsInTwoRows(States state, int left, int fromBottom) {
			Bitmap bmp = Paint(state, false, null);
			// With a width of 84, pw is (84 - 4) / 4 = 20, and each band is checked at its first
			// column and at column pw - 2.
			int pw = (Box.Width - 4) / 4;
			int[] lower = { 0xF9AC14, 0x983503, 0x07508F, 0x119331 };
			int[] upper = { 0xFBB52A, 0xEC7066, 0x2777D1, 0x24BE4A };
			for (int i = 0; i < 4; i++) {
				int x = left + i * pw;
				Assert.Equal(lower[i], At(bmp, x, Box.Height - fromBottom));
				Assert.Equal(lower[i], At(bmp, x + pw - 2, Box.Height - fromBottom));
				Assert.Equal(upper[i], At(bmp, x, Box.Height - fromBottom - 1));
				Assert.Equal(upper[i], At(bmp, x + pw - 2, Box.Height - fromBottom - 1));
			}
		}

		[Theory]
		[InlineData(States.Normal, 0x2F4A8F, true)]
		[InlineData(States.MouseOver, 0x647FCD, true)]
		[InlineData(States.MouseDown, 0x647FCD, true)]
		[InlineData(States.Disabled, 0x75788A, false)]
		public void DrawText_PaintsTheCaptionInTheStateColourWithShadowWhenTextEffectsAreOn(States state, int colour, bool shadow) {
			Bitmap theme = Paint(state, false, null);
			Bitmap plain = Paint(state, false, "Sign in");
			Bitmap soft = Paint(state, true, "Sign in");
			Rectangle caption = Changed(theme, plain, colour);
			Assert.True(caption.Width > 20 && caption.Height > 5, "caption " + caption);
			Assert.True(Box.Contains(caption), "caption " + caption);
			Assert.Equal(caption, Changed(theme, soft, colour));
			// The shadow is a copy one pixel down and right, so it widens what changed by one each way.
			Rectangle painted = Changed(theme, plain, -1);
			// Only the size grows, because the shadow adds pixels down and to the right.
			if (shadow) painted.Size += new Size(1, 1);
			Assert.Equal(painted, Changed(theme, soft, -1));
		}

		[Fact]
		public void DrawText_MouseDownMovesTheCaptionOnePixelWithTheBody() {
			Rectangle over = Changed(Paint(States.MouseOver, false, null), Paint(States.MouseOver, false, "Sign in"), 0x647FCD);
			Rectangle down = Changed(Paint(States.MouseDown, false, null), Paint(States.MouseDown, false, "Sign in"), 0x647FCD);
			// Moving the MouseOver bounds by one pixel right and down must give exactly the
			// MouseDown bounds.
			over.Offset(1, 1);
			Assert.Equal(over, down);
		}
	}
}
