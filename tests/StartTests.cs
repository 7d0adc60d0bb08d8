/*
 * Starts in Russian and checks the loading screen: a translated tip, a bar that fills over time,
 * then the level map in scene 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LoadingScreenShowsATipAndLoadsTheGame()
	{
		Start("--language", "Russian");
		Assert.Equal(Translation.Language.Russian, Translation.UserLanguage);
		string tip = Find("HintLabel").GetComponent<UILabel>().text;
		Assert.NotEqual("", tip);
		Assert.Contains(tip, Translation.AdviseList.Select(t => Translation.getTranslate(t)));
		var bar = Find("LoadingBar").GetComponent<UISprite>();
		Do("wait 0.3");
		float early = bar.fillAmount;
		Do("wait 0.2");
		// The bar must have started filling and keep growing.
		Assert.True(bar.fillAmount > early && early > 0);
		Do("wait 0.5");
		Assert.Equal(1, Host.LoadedScene);
		Assert.Contains("panels: LevelsScreen", Do("look"));
		NoErrors();
	}
}
