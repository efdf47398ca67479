/*
 * Holds one localization text file by name and loads its key-to-text pairs from Resources under a
 * given folder path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LocalizationFile {
	
	[SerializeField] private string fileName = string.Empty;
	private Dictionary<string, string> localizedObjects = new Dictionary<string, string>();

	public LocalizationFile(string fileName) {
		this.fileName = fileName;
	}

	public string FileName { get { return fileName; } set { fileName = value; } }
	public Dictionary<string, string> LocalizedObjects { get { return localizedObjects; } }

	public void UpdateLocalizationObjects(string path) {
		// For path Data/Localization/German and file Menu, the asset loaded is
		// Data/Localization/German/Menu.
		path = string.Format("{0}/{1}", path, fileName);
		TextAsset txtAsset = Resources.Load(path) as TextAsset;
		if (txtAsset.Exists()) {
			ByteReader reader = new ByteReader(txtAsset);
			localizedObjects= reader.ReadDictionary();
		} else {
			// A missing asset gives an empty dictionary, replacing any entries loaded for an
			// earlier path.
			localizedObjects = new Dictionary<string, string>();
		}
	}
}
