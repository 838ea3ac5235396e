/*
 * Checks game rules, each test on a fresh Play: which attack kills which enemy kind, when a hero
 * drawing is accepted, how the GUI selection list handles clicks and an empty list, and what a
 * directory-mode file browser lists and selects. Tests drive the game by player commands and read
 * its state through Singleton, components found by name or tag, and the texts of the last GUI
 * repaint.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void CanKillEnemy_AKindDiesOnlyToItsOwnAttackAndAnAttackKillsOneKind()
	{
		using (new Play())
		{
			Singleton s = Singleton.GetInstance();
			Assert.True(s.CanKillEnemy("Enemy2", Singleton.KillType.gun));
			Assert.False(s.CanKillEnemy("Enemy4", Singleton.KillType.gun));
			// Once Enemy1 takes jump, jump kills Enemy1 but neither Enemy2 nor Enemy4, and ball
			// still does not kill Enemy1.
			s.SetKillType("Enemy1", Singleton.KillType.jump);
			Assert.False(s.CanKillEnemy("Enemy2", Singleton.KillType.jump));
			Assert.True(s.CanKillEnemy("Enemy1", Singleton.KillType.jump));
			Assert.False(s.CanKillEnemy("Enemy1", Singleton.KillType.ball));
			Assert.False(s.CanKillEnemy("Enemy4", Singleton.KillType.jump));
		}
	}

	[Fact]
	public void ADrawingIsGoodWhenTallEnoughWithMoreThanTwoCellsInEachPart()
	{
		using (Play play = new Play())
		{
			play.ToLevel1();
			play.Run("click btEdit");
			Canvas canvas = GameObject.FindWithTag("Canvas").GetComponent<Canvas>();
			Texture2D look = canvas.entiteCarac.textureCorps;
			// Pairs are (column, row): one row of four cells, five cells over rows 3 to 5, and a
			// column with a gap at row 2.
			int[][] bad = {
				new[] { 2, 5, 3, 5, 4, 5, 5, 5 },
				new[] { 3, 3, 3, 4, 3, 5, 4, 3, 4, 4 },
				new[] { 3, 0, 3, 1, 3, 3, 3, 4, 3, 5 },
			};
			foreach (int[] cells in bad)
			{
				// Each drawing starts from an empty canvas; a rejected one must leave the old
				// texture and the grid on screen.
				canvas.CleanCanvas();
				play.Draw(0, cells);
				canvas.CreateTexture();
				Assert.False(canvas.IsDrawingGood());
				Assert.Same(look, canvas.entiteCarac.textureCorps);
				Assert.True(canvas.GridShown);
			}
			canvas.CleanCanvas();
			// Six cells, columns 3 to 5 on rows 2 and 3, are accepted: the texture is replaced and
			// the grid hidden.
			play.Draw(0, 3, 2, 4, 2, 5, 2, 3, 3, 4, 3, 5, 3);
			canvas.CreateTexture();
			Assert.True(canvas.IsDrawingGood());
			Assert.NotSame(look, canvas.entiteCarac.textureCorps);
			Assert.False(canvas.GridShown);
		}
	}

	class ListProbe : MonoBehaviour
	{
		public string[] items = { "a", "b", "c" };
		public int selected = -1, doubleClicked = -1;

		void OnGUI()
		{
			// Runs on every GUI pass; the returned index overwrites selected, and the callback
			// records the double-clicked index.
			selected = GUILayoutx.SelectionList(selected, items, i => doubleClicked = i);
		}
	}

	[Fact]
	public void SelectionList_AClickSelectsADoubleClickCallsBackAndAnEmptyListKeepsTheSelection()
	{
		using (Play play = new Play("EndScreen"))
		{
			ListProbe list = new GameObject("list").AddComponent<ListProbe>();
			play.Run("frames 1", "gui b");
			Assert.Equal(1, list.selected);
			Assert.Contains("b (on)", Play.Gui());
			// Entry 2 of the drawn texts is item c; this mouse-down inside it must call back with
			// 2 yet leave b selected.
			Rect c = Engine.GuiDrawn[2].rect;
			Engine.GuiInput(EventType.MouseDown, new Vector2(c.x + 1, c.y + 1), 2);
			play.Run("frames 1");
			Assert.Equal(2, list.doubleClicked);
			Assert.Equal(1, list.selected);
			list.items = new string[0];
			play.Run("frames 1");
			Assert.Equal(1, list.selected);
		}
	}

	[Fact]
	public void FileBrowser_ADirectoryBrowserListsNoFileAndSelectsTheFolder()
	{
		// Folder comes first so the working directory holds pics before Level0 loads, and it is
		// deleted only after Play's check at disposal.
		using (Folder folder = new Folder())
		using (Play play = new Play("Level0"))
		{
			play.Run("gui Choose a Background picture");
			PngFileFinder finder = Play.Get<PngFileFinder>("PngFileFinder");
			// The browser is private to PngFileFinder, so reflection reaches it to switch it to
			// directory mode.
			FileBrowser browser = (FileBrowser)typeof(PngFileFinder).GetField("m_fileBrowser", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(finder);
			browser.BrowserType = FileBrowserType.Directory;
			play.Run("gui2 pics");
			// Only the subfolder old is listed, none of the three files.
			Assert.Equal(new[] { "Choose png File", Path.Combine(folder.Path, "pics"), "Up", "old", "Cancel", "Select" }, Play.Gui());
			play.Run("gui Select");
			Assert.Equal(Path.Combine(folder.Path, "pics"), finder.m_textPath);
		}
	}
}
