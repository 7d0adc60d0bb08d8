using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the example's own code and drives it with typed commands.</summary>
public abstract class GameTest
{
	protected readonly StringWriter Log = new StringWriter();

	protected void Start(params string[] args)
	{
		Host.Out = Log;
		Program.Start(args);
	}

	/// <summary>Starts, lets the loading screen load the game and returns on the level map.</summary>
	protected void StartGame(params string[] args)
	{
		Start(args);
		Do("wait 1");
		Assert.Equal(1, Host.LoadedScene);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected string Do(params string[] lines)
	{
		int mark = Log.GetStringBuilder().Length;
		foreach (var l in lines) Program.Do(l);
		return Log.ToString().Substring(mark);
	}

	protected static GameObject Find(string name) { return Host.Find(name); }

	protected void NoErrors() { Assert.Equal("", string.Join("\n", Host.Errors)); }
}
