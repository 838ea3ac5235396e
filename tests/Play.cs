using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Engine state and the Singleton are static: one test at a time, each from a fresh engine and Singleton.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh game in the player, its output captured.</summary>
public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly Player player;

	public Play(string start = null)
	{
		typeof(Singleton).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameEngine.instance = null;
		Console.SetOut(output);
		player = new Player();
		if (start != null)
			Run("load " + start, "frames 2");
	}

	/// <summary>Runs the commands; returns what they printed.</summary>
	public string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands)
			player.Execute(command);
		return output.ToString().Substring(from);
	}

	/// <summary>Paints (button 0) or erases (button 1) the cells (column, row) of the shown grid.</summary>
	public string Draw(int button, params int[] cells)
	{
		Vector3 origin = GameObject.FindWithTag("Canvas").transform.position;
		string printed = Run("press " + button);
		for (int i = 0; i < cells.Length; i += 2)
			printed += Run(FormattableString.Invariant($"mouse {origin.x + 0.4f * cells[i]} {origin.y + 0.4f * cells[i + 1]}"), "frames 1");
		return printed + Run("release " + button);
	}

	/// <summary>Columns 3 to 5, rows 0 to 5: a good hero.</summary>
	public string DrawHero()
	{
		int[] cells = new int[36];
		for (int k = 0; k < 18; k++)
		{
			cells[2 * k] = 3 + k % 3;
			cells[2 * k + 1] = k / 3;
		}
		return Draw(0, cells);
	}

	/// <summary>From Title through a good drawing to Level1.</summary>
	public void ToLevel1()
	{
		Run("click btPlay", "frames 20");
		DrawHero();
		Run("click btValidate", "frames 30");
	}

	/// <summary>The texts the last Repaint drew.</summary>
	public static string[] Gui()
	{
		return Engine.GuiDrawn.Select(c => c.ToString()).ToArray();
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>A script's exception, logged by the engine as play goes on, fails the test.</summary>
	public void Dispose()
	{
		Console.SetOut(console);
		Assert.DoesNotContain("[exception]", output.ToString());
	}
}

/// <summary>The working directory for a test: a folder pics with a folder old, picture.png, a bad.png that is no image and a text file.</summary>
public sealed class Folder : IDisposable
{
	readonly string before = Directory.GetCurrentDirectory();
	public readonly string Path = Directory.CreateTempSubdirectory().FullName;

	public Folder()
	{
		string pics = Directory.CreateDirectory(System.IO.Path.Combine(Path, "pics", "old")).Parent.FullName;
		File.Copy(System.IO.Path.Combine(AppContext.BaseDirectory, "picture.png"), System.IO.Path.Combine(pics, "picture.png"));
		File.WriteAllText(System.IO.Path.Combine(pics, "bad.png"), "not an image");
		File.WriteAllText(System.IO.Path.Combine(pics, "notes.txt"), "not a png");
		Directory.SetCurrentDirectory(Path);
	}

	public void Dispose()
	{
		Directory.SetCurrentDirectory(before);
		Directory.Delete(Path, true);
	}
}
