using System.Drawing;

namespace tordeLio.Theme
{
	/// <summary>
	/// Colour helpers shared by the theme painters.
	/// </summary>
	public static class modColorFunctions
	{
		/// <summary>
		/// The opaque colour with the given red, green and blue parts.
		/// </summary>
		public static Color cRGB(int r, int g, int b) {
			return Color.FromArgb(r, g, b);
		}
	}
}
