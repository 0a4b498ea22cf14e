/*
 * Keeps the saved palettes in memory and reads or writes them as an XML array in palettes.xml.
 * Each palette's own selected flag marks which one is selected. load replaces the list and leaves
 * at least one palette in it. selectPalette resets every flag and raises PaletteChanged. Nothing
 * is read or written while SettingsManager is disabled.
 */
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace ColorFinder
{
	// The saved palettes, kept in the folder that SettingsManager prepares.
	public static class PaletteFile
	{
		public delegate void PaletteChangedHandler();
		public static event PaletteChangedHandler PaletteChanged;

		/// <summary>
		/// Holds only PaletteColors; save turns it into a typed array for the serializer.
		/// </summary>
		public static ArrayList savedPalettes = new ArrayList();
		private static XmlSerializer serializer = new XmlSerializer(typeof(PaletteColors[]));

		public static void load()
		{
			// A fresh list, so loading again does not add to the palettes already held.
			savedPalettes = new ArrayList();
			if(SettingsManager.disabled == false && File.Exists(paletteFile()))
			{
				using(FileStream stream = File.OpenRead(paletteFile()))
				{
					savedPalettes.AddRange((PaletteColors[])serializer.Deserialize(stream));
				}
			}

			// The squares always have a palette to keep their colours in.
			if(savedPalettes.Count == 0)
			{
				PaletteColors palette = new PaletteColors();
				palette.name = "Default";
				savedPalettes.Add(palette);
			}
		}

		public static void save()
		{
			if(SettingsManager.disabled == false)
			{
				using(FileStream stream = File.Create(paletteFile()))
				{
					serializer.Serialize(stream, savedPalettes.ToArray(typeof(PaletteColors)));
				}
			}
		}

		// Marks p as the one selected palette; with null, none is.
		public static void selectPalette(PaletteColors p)
		{
			foreach(PaletteColors palette in savedPalettes)
			{
				palette.selected = palette == p;
			}
			if(PaletteChanged != null)
			{
				PaletteChanged();
			}
		}

		public static PaletteColors getSelectedPalette()
		{
			foreach(PaletteColors palette in savedPalettes)
			{
				if(palette.selected == true)
				{
					return palette;
				}
			}
			// Null when no flag is set, as after load made the Default palette, or after
			// selectPalette(null).
			return null;
		}

		private static string paletteFile()
		{
			return Path.Combine(SettingsManager.folder, "palettes.xml");
		}
	}
}
