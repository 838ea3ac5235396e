using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Browses the disk from the working directory: the folders and the files that match
/// SelectionPattern, in two selection lists. A double click opens a folder or chooses a file;
/// Cancel calls back with null, choosing with the full path (of the folder for a Directory browser).
/// </summary>
public class FileBrowser {
	public delegate void FinishedCallback(string path);

	public string SelectionPattern = "*";
	public Texture2D DirectoryImage;
	public Texture2D FileImage;
	public FileBrowserType BrowserType = FileBrowserType.File;

	protected Rect m_screenRect;
	protected string m_name;
	protected FinishedCallback m_callback;
	protected string m_currentDirectory;
	protected bool m_listed = false;
	protected string[] m_directories;
	protected string[] m_files;
	protected GUIContent[] m_directoriesWithImages;
	protected GUIContent[] m_filesWithImages;
	protected int m_selectedDirectory = -1;
	protected int m_selectedFile = -1;

	public FileBrowser(Rect screenRect, string name, FinishedCallback callback) {
		m_screenRect = screenRect;
		m_name = name;
		m_callback = callback;
		m_currentDirectory = Directory.GetCurrentDirectory();
	}

	protected void ReadDirectoryContents() {
		m_directories = Directory.GetDirectories(m_currentDirectory).Select(d => Path.GetFileName(d)).OrderBy(d => d).ToArray();
		m_files = BrowserType == FileBrowserType.Directory ? new string[0]
			: Directory.GetFiles(m_currentDirectory, SelectionPattern).Select(f => Path.GetFileName(f)).OrderBy(f => f).ToArray();
		m_directoriesWithImages = m_directories.Select(d => new GUIContent(d, DirectoryImage)).ToArray();
		m_filesWithImages = m_files.Select(f => new GUIContent(f, FileImage)).ToArray();
		m_selectedDirectory = -1;
		m_selectedFile = -1;
		m_listed = true;
	}

	protected void SetCurrentDirectory(string directory) {
		m_currentDirectory = directory;
		// Listed again at the next event, once the lists drawn from the old folder are done.
		m_listed = false;
	}

	public void OnGUI() {
		if (!m_listed) {
			ReadDirectoryContents();
		}
		GUILayout.BeginArea(m_screenRect);
		GUILayout.Label(m_name);
		GUILayout.Label(m_currentDirectory);
		if (GUILayout.Button("Up")) {
			DirectoryInfo parent = Directory.GetParent(m_currentDirectory);
			if (parent != null) {
				SetCurrentDirectory(parent.FullName);
			}
		}
		m_selectedDirectory = GUILayoutx.SelectionList(m_selectedDirectory, m_directoriesWithImages, DirectoryDoubleClickCallback);
		m_selectedFile = GUILayoutx.SelectionList(m_selectedFile, m_filesWithImages, FileDoubleClickCallback);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button("Cancel")) {
			m_callback(null);
		}
		if (GUILayout.Button("Select")) {
			if (BrowserType == FileBrowserType.Directory) {
				m_callback(m_selectedDirectory > -1 ? Path.Combine(m_currentDirectory, m_directories[m_selectedDirectory]) : m_currentDirectory);
			} else if (m_selectedFile > -1) {
				m_callback(Path.Combine(m_currentDirectory, m_files[m_selectedFile]));
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	protected void DirectoryDoubleClickCallback(int i) {
		SetCurrentDirectory(Path.Combine(m_currentDirectory, m_directories[i]));
	}

	protected void FileDoubleClickCallback(int i) {
		m_callback(Path.Combine(m_currentDirectory, m_files[i]));
	}
}
