/*
 * Hands out fonts from one shared cache, so that asking again for the same name, size and style
 * returns the Font object made the first time.
 */
using System.Collections.Generic;
using System.Drawing;

namespace AlneNex.Windows.Forms.Mobile
{
	/// <summary>
	/// Keeps fonts so that each is made once.
	/// </summary>
	public class ResourceCache
	{
		private static ResourceCache mg_globalResources = new ResourceCache();
		private Dictionary<string, Font> m_fonts = new Dictionary<string, Font>();

		public static ResourceCache GlobalResources
		{
			get { return mg_globalResources; }
		}

		public Font GetFont(string name, float size, FontStyle style)
		{
			// Tahoma, 9, Bold gives the key "Tahoma/9/Bold".
			string key = name + "/" + size + "/" + style;
			Font font;
			if (!m_fonts.TryGetValue(key, out font))
			{
				font = new Font(name, size, style);
				m_fonts.Add(key, font);
			}
			return font;
		}
	}
}
