// `look`: prints what the screen shows: the active panels, each active label and GUIText with its
// object's name, and the player's numbers (crystals, energy, HP, wave, level).
using System.IO;
using System.Linq;
using UnityEngine;

static class View
{
	public static void Print(TextWriter o)
	{
		// The `p &&` test uses Unity's object-to-bool check, so null and destroyed panels are
		// skipped, and only panels active in the hierarchy are named.
		o.WriteLine("panels: " + string.Join(", ", Build.Panels.Where(p => p && p.activeInHierarchy).Select(p => p.name)));
		foreach (var g in Host.Live().Where(g => g.activeInHierarchy))
		{
			var l = g.GetComponent<UILabel>();
			// Line breaks are printed as " / " so each object stays on one output line; disabled
			// labels and empty texts print nothing.
			if (l != null && l.enabled && l.text != "") o.WriteLine("  " + g.name + ": " + l.text.Replace("\n", " / "));
			var u = g.GetComponent<UnityEngine.UI.Text>();
			if (u != null && u.text != "") o.WriteLine("  " + g.name + ": " + u.text);
			var t = g.GetComponent<GUIText>();
			if (t != null && t.enabled && t.text != "") o.WriteLine("  " + g.name + ": " + t.text.Replace("\n", " / "));
		}
		// The crystal and stage numbers are printed only in scene 1 while a GameController exists;
		// anywhere else the output ends after the labels.
		if (Host.LoadedScene != 1 || GameController.Instance == null) return;
		o.WriteLine(string.Format("crystals: blue {0} red {1} green {2}", StatsController.BlueCrystals, StatsController.RedCrystals, StatsController.GreenCrystals));
		// The stage line needs the game screen to be active. The alcohol figures are EarthHP over
		// the planet's max HP, and the enemy count is the number of objects tagged "ship".
		if (Interface.Instance.GameScreen.activeSelf)
			o.WriteLine(string.Format("energy {0}/{1}  HP {2}  alcohol {3}/{4}  wave {5}/{6}  planet {7} level {8}  enemies {9}", StatsController.Energy, StatsController.MaxEnergy,
				StatsController.UniversalHP, StatsController.EarthHP, StatsController.getPlanetMaxHP(), GameController.Instance.wave_count, GameController.MaxWaveNumber,
				GameController.Instance.getPlanet(), GameController.Instance.getLevel(), GameObject.FindGameObjectsWithTag("ship").Length));
	}
}
