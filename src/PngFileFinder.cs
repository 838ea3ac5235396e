using UnityEngine;

/// <summary>
/// Shows a button that opens a file browser for PNG files and loads the choice as the background
/// texture.
/// </summary>
public class PngFileFinder : MonoBehaviour 
{
	public string m_textPath;
	protected FileBrowser m_fileBrowser = null;
	
	[SerializeField]
	protected Texture2D m_directoryImage;
	
	[SerializeField]
	protected Texture2D m_fileImage;

	public bool ShowFileFinder=false;
	protected void OnGUI () 
	{
		// While a browser is open it replaces the main screen; the callback clears it to return.
		if(m_fileBrowser != null)
		{
			m_fileBrowser.OnGUI();
		}
		else
		{
			OnGUIMain();
		}
	}
	
	/// <summary>
	/// Draw the GUI for the main file browser screen, including the button to activate the file browser.
	/// </summary>
	protected void OnGUIMain()
	{
		GUILayout.BeginHorizontal();
		GUILayout.Label(" ", GUILayout.Width(100));
		GUILayout.FlexibleSpace();
	    if(GUILayout.Button("Choose a Background picture", GUILayout.ExpandWidth(false)))
		{

			m_fileBrowser = new FileBrowser(
				new Rect(100, 100, 600, 500),
				"Choose png File",
				FileSelectedCallback
				);
			// Filters the listing to PNG files; the extension is checked again when a file is
			// chosen.
			m_fileBrowser.SelectionPattern = "*.png";
			m_fileBrowser.DirectoryImage = m_directoryImage;
			m_fileBrowser.FileImage = m_fileImage;
		}
		GUILayout.EndHorizontal();
		

	}
	
	/// <summary>
	//This function is called when the user has chosen a file.  It will be passed the full path of the selected file.
	//If the user canceled the file browser, the callback will be passed null.
	/// </summary>
	/// <param name='path'>
	/// The full path to the selected file.
	/// </param>
	protected void FileSelectedCallback(string path)
	{
		// Cleared first so the main screen comes back even when the user cancels and path is null.
		m_fileBrowser = null;
		m_textPath = path;

		// The extension check is case-insensitive, so "A.PNG" is accepted.
		if (path != null && path.ToLower().EndsWith(".png"))
		{
			GameObject background=GameObject.FindGameObjectWithTag("Background");
			BackGround bg=background.GetComponent<BackGround>();
			// The local path is turned into a file URL so the background can load it as a URL.
			bg.urlTexture="file://"+m_textPath;
			bg.LoadTexture();
		}
	}
}
