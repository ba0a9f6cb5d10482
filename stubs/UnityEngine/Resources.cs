// Stands in for the Unity engine's Resources: reads Resources/<path>.<any extension> beside the
// running assembly, and returns null when there is no such file.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T>(string path) where T : TextAsset, new()
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName(full);
			if (!Directory.Exists(folder))
				return null;
			string[] files = Directory.GetFiles(folder, Path.GetFileName(full) + ".*");
			if (files.Length == 0)
				return null;
			T asset = new T();
			asset.text = File.ReadAllText(files[0]);
			return asset;
		}
	}
}
