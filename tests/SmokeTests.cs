using UnityEngine;
using Xunit;

public class SmokeTests
{
	[Fact]
	public void aRunGoesFromTheTitleThroughABattleToTheResultAndBack ()
	{
		var p = new Play(SystemLanguage.English, Play.tutorialsSeen);
		p.toUpgrade();
		p.toBattle();
		p.kill();
		p.until(() => p.screen.Contains("Lv.2 "), 10);
		p.tap("GameManager", "onPause");
		p.tap("GameManager", "onOptionGiveUp");
		p.until(() => p.GM.state == GameManager.STATE.result, 10);
		Assert.Contains("GAME OVER", p.screen);
		p.tap("ResultScene", "onContinue");
		p.until(() => p.GM.state == GameManager.STATE.upgrade, 10);
		Assert.Empty(Host.errors);
	}
}
