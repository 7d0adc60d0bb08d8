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
		Program.Start(args.Concat(new[] { "--seed", "7" }).ToArray());
	}

	/// <summary>Starts, lets the loading screen load the game and returns on the level map.</summary>
	protected void StartGame(params string[] args)
	{
		Start(args);
		Do("wait 1");
		Assert.Equal(1, Host.LoadedScene);
	}

	/// <summary>A save file with the keys given as "key i value;key s text".</summary>
	protected static string Save(string keys)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, keys.Replace(" ", "\t").Replace(";", "\n"));
		return file;
	}

	/// <summary>Starts the game on a save with these keys.</summary>
	protected void StartWith(string keys, params string[] args)
	{
		StartGame(new[] { "--prefs", Save(keys) }.Concat(args).ToArray());
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected string Do(params string[] lines)
	{
		int mark = Log.GetStringBuilder().Length;
		foreach (var l in lines) Program.Do(l);
		return Log.ToString().Substring(mark);
	}

	/// <summary>Plays like a person for some seconds: keeps the ship at the height of the nearest enemy and fires.</summary>
	protected void Fight(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.1f)
		{
			var me = PlayerController.Instance.transform.position;
			var target = GameObject.FindGameObjectsWithTag("ship").OrderBy(s => s.transform.position.x).FirstOrDefault();
			if (target != null && Mathf.Abs(target.transform.position.y - me.y) > 2)
				Do(target.transform.position.y > me.y ? "key W 0.1" : "key S 0.1");
			if (Find("ReviveMenu").activeInHierarchy) Do("press GameController TryRevive");
			Do("button Fire1", "wait 0.1");
		}
	}

	/// <summary>Shoots the boss and its escorts, left-most first, until the stage ends; pays any revive.</summary>
	protected void FightBoss(Boss boss)
	{
		for (int i = 0; i < 1500 && !GameController.end_level; i++)
		{
			var me = PlayerController.Instance.transform.position;
			var target = GameObject.FindGameObjectsWithTag("ship").Concat(new[] { boss ? boss.gameObject : null }).Where(t => t != null)
				.OrderBy(t => t.transform.position.x).FirstOrDefault();
			if (target != null && Mathf.Abs(target.transform.position.y - me.y) > 2)
				Do(target.transform.position.y > me.y ? "key W 0.1" : "key S 0.1");
			if (Find("ReviveMenu").activeInHierarchy) Do("press GameController TryRevive");
			Do("button Fire1", "wait 0.1");
		}
	}

	/// <summary>Starts stage 1-1 from the map and clicks through its tutorial tips.</summary>
	protected void FirstStage()
	{
		StartGame();
		Do("click Level1-1", "wait 1");
		for (int i = 0; i < 3; i++) Do("press Tutorial(Clone) Next");
	}

	protected static GameObject Find(string name) { return Host.Find(name); }

	protected void NoErrors() { Assert.Equal("", string.Join("\n", Host.Errors)); }
}
