using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The menu-side jobs, each scene started as the example does.
// Every test gets its own stubs/ScoreServer on a free local port, reached through SCORE_SERVER_URL.
public class MenuTests : IDisposable
{
	readonly ScoreServer server = new ScoreServer();
	readonly string url = Environment.GetEnvironmentVariable("SCORE_SERVER_URL");

	public MenuTests()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		server.Start(port);
		Environment.SetEnvironmentVariable("SCORE_SERVER_URL", "http://127.0.0.1:" + port + "/");
	}

	public void Dispose()
	{
		server.Stop();
		Environment.SetEnvironmentVariable("SCORE_SERVER_URL", url);
	}

	// The lines of `screen` after the commands.
	static string[] Shown(params string[] commands)
	{
		return Play.Do(commands.Concat(new[] { "screen" }).ToArray()).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
	}

	// Space hides the intro and plays the movie with its audio; escape, or the movie's end, loads StartMenu.
	[Theory]
	[InlineData("press escape")]
	[InlineData("wait 8.5")]
	public void Intro_MovieThenStartMenu(string end)
	{
		Host.Start("Intro");
		string[] s = Shown("press Space");
		Assert.Contains("movie intro_movie", s);
		Assert.Contains("audio IntroManager: intro_movie_audio", s);
		Assert.DoesNotContain("texture intro", s);
		Play.Do(end);
		Assert.Equal("StartMenu", Engine.loadedLevel);
	}

	// Each click on the button flips the screen mode and the button's state (its texture).
	[Fact]
	public void FullScreen_ButtonToggles()
	{
		Host.Start("Intro");
		Play.Do("wait 0.1");
		ButtonState b = Play.Get<ButtonState>();
		foreach (int state in new[] { 1, 0 })
		{
			Play.Do("click fullScreen_btn");
			Assert.Equal(state == 1, Screen.fullScreen);
			Assert.Same(b.estateButton[state].textureOut, b.guiTexture.texture);
		}
	}

	// Play (button or Space) and survival fade the music and the screen out; the level loads after 1 s.
	[Theory]
	[InlineData("press Space", "Level1")]
	[InlineData("click play_btn", "Level1")]
	[InlineData("click survival_btn", "Survival")]
	public void MainMenu_FadesThenLoads(string input, string level)
	{
		Host.Start("StartMenu");
		Play.Do("wait 0.1", input, "wait 0.8");
		Assert.Equal("StartMenu", Engine.loadedLevel);
		Assert.Equal(0f, Play.Get<MusicController>().audioSource.volume);
		Assert.True(Play.Get<CameraFade>().alpha > 0.7f);
		Play.Do("wait 0.3");
		Assert.Equal(level, Engine.loadedLevel);
	}

	// A sub-menu button hides the main menu and shows its own (textures and TextoGUI); back returns.
	[Theory]
	[InlineData("controls")]
	[InlineData("about")]
	public void MainMenu_SubMenuAndBack(string menu)
	{
		Host.Start("StartMenu");
		string[] s = Shown("wait 0.1", "click " + menu + "_btn");
		Assert.Contains("texture " + menu, s);
		Assert.DoesNotContain("texture play_btn", s);
		Assert.Equal(menu == "controls", Play.Get<TextoGUI>().enabled);
		s = Shown("click " + menu + "_menu_btn");
		Assert.Contains("texture play_btn", s);
		Assert.DoesNotContain("texture " + menu, s);
		Assert.False(Play.Get<TextoGUI>().enabled);
	}

	// Exit quits the game.
	[Fact]
	public void MainMenu_ExitQuits()
	{
		Host.Start("StartMenu");
		Play.Do("wait 0.1", "click exit_btn");
		Assert.True(Engine.quit);
	}

	// The menu asks the version server and shows its reply.
	[Fact]
	public void MainMenu_ShowsServerVersion()
	{
		Host.Start("StartMenu");
		Assert.Contains("text version: latest version " + ScoreServer.LatestVersion, Shown("wait 0.1"));
	}

	// The pointer on a button gives its OVER look and "over" sound, off it the OUT look;
	// an animated button runs its frames once (type NONE) and stays on the first (END_WITH_START).
	[Fact]
	public void GuiKit_ButtonStates()
	{
		Host.Start("StartMenu");
		Play.Do("wait 0.2");
		ButtonAnimated about = Play.Obj("about_btn").GetComponent<ButtonAnimated>();
		Assert.Same(about.texturesOut.textures[0], about.guiTexture.texture);
		Button play = Play.Obj("play_btn").GetComponent<Button>();
		Engine.Send(play.gameObject, "OnMouseEnter", null); // the host has no hover command
		Assert.Contains("audio SoundEmitter(Clone): over", Shown("wait 0.06"));
		Assert.Same(play.textureOver, play.guiTexture.texture);
		Assert.Same(about.texturesOut.textures[0], about.guiTexture.texture);
		Engine.Send(play.gameObject, "OnMouseExit", null);
		Assert.Same(play.textureOut, play.guiTexture.texture);
	}

	// The menu's volume slider, dragged with the mouse, sets the volume of the menu sounds, and it holds while the
	// slider is drawn.
	[Fact]
	public void VolumeSlider_ReachesMenuSounds()
	{
		Host.Start("StartMenu");
		Play.Do("wait 0.1", "mouse 200 738", "hold Mouse0", "wait 0.1", "mouse 120 738", "wait 0.1", "release Mouse0", "mouse 20 738", "wait 0.1", "click controls_btn");
		AudioSource click = Engine.Objects().Select(o => o.GetComponent<AudioSource>()).First(a => a != null && a.isPlaying && a.clip.name == "click");
		Assert.Equal(0.5f, click.volume);
	}

	static void EndSurvival()
	{
		Host.Start("EndSurvival");
		Play.Do("set SurvivalPoints survivalKills 7", "set SurvivalPoints survivalRound 3", "wait 0.1");
	}

	// Round and kills reached, the server's table; a typed name is saved, and the server's table has it.
	[Fact]
	public void EndSurvival_SavesTypedName()
	{
		EndSurvival();
		string[] s = Shown();
		Assert.Contains("text survivalRound: You has Dead in Round 3", s);
		Assert.Contains("text survivalKills: Total Kills : 7", s);
		Assert.Contains("text survivalMsg: Best scores", s);
		s = Shown("type Ana", "click save_btn", "wait 1.5");
		Assert.Contains("  1. Ana  kills 7  round 3", s);
		Assert.DoesNotContain("texture save_btn", s);
	}

	// Saving with no name is refused: the error sound and the name flashing red for 0.8 s.
	[Fact]
	public void EndSurvival_EmptyNameFlashesRed()
	{
		EndSurvival();
		string[] s = Shown("click save_btn");
		Assert.Contains("audio SoundEmitter(Clone): error", s);
		Assert.Contains("texture name_red", s);
		s = Shown("wait 1");
		Assert.DoesNotContain("texture name_red", s);
		Assert.Contains("texture save_btn", s);
	}

	// The end screens show, and their button (or Space) leaves them.
	[Theory]
	[InlineData("EndSurvival", "texture retry_btn", "click retry_btn", "Survival")]
	[InlineData("EndSurvival", "texture menu_btn", "click menu_btn", "StartMenu")]
	[InlineData("Win", "texture win", "click menu_btn", "StartMenu")]
	[InlineData("_finalDemo", "texture finalDemo", "press Space", "StartMenu")]
	public void EndScreens_Leave(string scene, string shown, string input, string level)
	{
		Host.Start(scene);
		Assert.Contains(shown, Shown("wait 0.1"));
		Play.Do(input);
		Assert.Equal(level, Engine.loadedLevel);
	}
}
