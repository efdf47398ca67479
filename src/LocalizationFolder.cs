/*
 * Models a tree of localization folders and files that mirrors the Resources layout.
 * AddLocalizationFile walks or creates the tree along a folder path, Initialize builds name
 * lookups for each level, and FindLocalizationFile reads those lookups, so entries added after
 * Initialize are not found until it runs again. UpdateLocalizationObjects loads every file in the
 * tree under a base path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class LocalizationFolder {
	
	[SerializeField] private string folderName = string.Empty;
	[SerializeField] private List<LocalizationFolder> subfolders = new List<LocalizationFolder>();
	[SerializeField] private List<LocalizationFile> files = new List<LocalizationFile>();
	/// <summary>
	/// Created by Initialize only when the matching list has entries, so they stay null for an
	/// empty level; HasFolder and HasFile check for that.
	/// </summary>
	private Dictionary<string, LocalizationFolder> folderDictionary;
	private Dictionary<string, LocalizationFile> fileDictionary;

	public LocalizationFolder(string folderName) {
		this.folderName = folderName;
	}

	public string FolderName { get { return folderName; } set { folderName = value; } }
	public List<LocalizationFolder> Subfolders { get { return subfolders; } }
	public List<LocalizationFile> Files { get { return files; } }
	public Dictionary<string, LocalizationFolder> FolderDictionary { get { return folderDictionary; } }
	public Dictionary<string, LocalizationFile> FileDictionary { get { return fileDictionary; } }
	public bool IsNullOrEmpty { get { return subfolders.IsNullOrEmpty() && files.IsNullOrEmpty(); } }

	public void Initialize() {
		if (subfolders.IsFilled()) {
			folderDictionary = new Dictionary<string, LocalizationFolder>();
		}
		if (files.IsFilled()) {
			fileDictionary = new Dictionary<string, LocalizationFile>();
		}
		foreach (LocalizationFolder f in subfolders) {
			// Duplicate folder or file names at one level make Dictionary.Add throw, as does
			// running Initialize twice.
			folderDictionary.Add(f.FolderName, f);
			f.Initialize();
		}
		foreach (LocalizationFile f in files) {
			fileDictionary.Add(f.FileName, f);
		}
	}

	public LocalizationFile AddLocalizationFile(List<string> folders, string fileName) {
		if (folders.IsNullOrEmpty()) {
			LocalizationFile file = files.Find(f => f.FileName.Equals(fileName));
			if (file.IsNullOrEmpty()) {
				file = new LocalizationFile(fileName);
				files.Add(file);
			}
			return file;
		} else {
			LocalizationFolder folder = subfolders.Find(f => f.FolderName.Equals(folders.First()));
			if (folder == null) {
				folder = new LocalizationFolder(folders.First());
				subfolders.Add(folder);
			}
			// The folders list is consumed one name per level, so the caller's list ends up empty.
			folders.RemoveAt(0);
			return folder.AddLocalizationFile(folders, fileName);
		}
	}

	public void UpdateLocalizationObjects(string path) {
		foreach (LocalizationFile f in files) {
			f.UpdateLocalizationObjects(path);
		}
		foreach (LocalizationFolder f in subfolders) {
			f.UpdateLocalizationObjects(string.Format("{0}/{1}", path, f.FolderName));
		}
	}

	public LocalizationFile FindLocalizationFile(List<string> folders, string fileName, bool removeFolder = true) {
		if (removeFolder) {
			// With folder path UI/Menus from the root (removeFolder false), the root finds UI, UI
			// drops UI and finds Menus, and Menus drops Menus and looks up the file.
			folders.RemoveAt(0);
		}
		if (folders.IsNullOrEmpty()) {
			return HasFile(fileName) ? fileDictionary[fileName] : null;
		} else {
			return HasFolder(folders.First()) ? folderDictionary[folders.First()].FindLocalizationFile(folders, fileName, true) : null;
		}
	}

	public bool HasFolder(string folderName) {
		return folderDictionary.IsFilled() && folderDictionary.ContainsKey(folderName);
	}

	public bool HasFile(string fileName) {
		return fileDictionary.IsFilled() && fileDictionary.ContainsKey(fileName);
	}
}
