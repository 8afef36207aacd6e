using UnityEngine;
using Xunit;

// The story's start and pause (J4, J5) from the example's start in Level1.
public class StoryTests
{
	// J4: a difficulty button sets the difficulty and plays movie 0; escape skips it into the "intro" cut-scene.
	[Fact]
	public void StoryStart_DifficultyMovieThenIntro()
	{
		Host.Start("Level1");
		Play.Do("wait 0.1", "click hard_btn", "wait 1.1");
		Assert.Equal(GameConfigManager.Dificult.HARD, Play.Get<GameConfigManager>().dificult);
		Assert.Contains("movie intro", Play.Do("screen"));
		Play.Do("press escape", "wait 0.1");
		Assert.DoesNotContain("movie intro", Play.Do("screen"));
		Assert.Equal(GameManager.State.CUTSCENE, GameManager.GetInstance().state);
	}

	// J5: escape in play pauses (menu, timeScale 0, DISABLED); resume gives the game back.
	[Fact]
	public void Pause_EscapeThenResume()
	{
		Host.Start("Level1");
		Play.Do("press Space", "wait 1.1", "press escape", "wait 0.04");
		CutSceneManager.GetInstance().End("intro");
		Play.Obj("NPC_enano").animation.Stop();
		Play.Do("wait 0.1");
		GameManager gm = GameManager.GetInstance();
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Play.Do("press escape");
		Assert.True(gm.menuPause.visible);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(GameManager.State.DISABLED, gm.state);
		Play.Do("click resume_btn", "wait 0.1");
		Assert.False(gm.menuPause.visible);
		Assert.Equal(GameManager.State.MOVE, gm.state);
	}
}
