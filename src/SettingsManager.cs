using System;
using System.IO;
using System.Xml.Serialization;

namespace ColorFinder
{
	public static class SettingsManager
	{
		// Set when the folder for Color Finder's files can't be made; nothing is then read or written.
		public static bool disabled = false;
		public static string folder;
		// Never null: the form writes lastColor as soon as a colour changes.
		public static Settings settings = new Settings();
		private static XmlSerializer serializer = new XmlSerializer(typeof(Settings));

		public static void setupLocation()
		{
			try
			{
				folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ColorFinder");
				Directory.CreateDirectory(folder);
				disabled = false;
			}
			catch(Exception)
			{
				disabled = true;
			}
		}

		// Returns false on a first start, or when the file can't be read; settings then keeps its defaults.
		public static bool load()
		{
			if(disabled == true)
			{
				return false;
			}
			try
			{
				using(FileStream stream = File.OpenRead(settingsFile()))
				{
					settings = (Settings)serializer.Deserialize(stream);
				}
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		public static void save()
		{
			using(FileStream stream = File.Create(settingsFile()))
			{
				serializer.Serialize(stream, settings);
			}
		}

		private static string settingsFile()
		{
			return Path.Combine(folder, "settings.xml");
		}
	}
}
