/*
 * Two kinds of file browser entry: a file or a directory.
 */
using UnityEngine;

public enum FileBrowserType {
	File,
	Directory
}
