using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Loads the saved PersistData from one file under the persistent data path, and writes it back.
/// </summary>
public class PersistManager
{
	private const string FileName = "PersistData.xml";

	private PersistData _Data;

	private static string FilePath
	{
		get
		{
			return Path.Combine(Application.persistentDataPath, FileName);
		}
	}

	/// <summary>
	/// The saved data, read on first access; new data when nothing is saved yet or the file
	/// cannot be read.
	/// </summary>
	public PersistData Data
	{
		get
		{
			if (null == _Data)
			{
				_Data = Load();
			}
			return _Data;
		}
	}

	/// <summary>
	/// Writes the data to the file.
	/// </summary>
	public void Persist()
	{
		string Target = FilePath;
		string Directory = Path.GetDirectoryName(Target);

		if (!string.IsNullOrEmpty(Directory))
		{
			System.IO.Directory.CreateDirectory(Directory);
		}

		XmlSerializer Serializer = new XmlSerializer(typeof(PersistData));
		using (FileStream Stream = new FileStream(Target, FileMode.Create))
		{
			Serializer.Serialize(Stream, Data);
		}
	}

	private static PersistData Load()
	{
		string Source = FilePath;

		if (File.Exists(Source))
		{
			try
			{
				XmlSerializer Serializer = new XmlSerializer(typeof(PersistData));
				using (FileStream Stream = new FileStream(Source, FileMode.Open, FileAccess.Read))
				{
					PersistData Loaded = Serializer.Deserialize(Stream) as PersistData;
					if (null != Loaded)
					{
						return Loaded;
					}
				}
			}
			catch (Exception e)
			{
				Debug.Log("PersistManager could not read " + Source + ": " + e.Message);
			}
		}

		return new PersistData();
	}
}
