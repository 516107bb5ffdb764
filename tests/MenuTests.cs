/*
 * Checks the menu side: GM_GameManager's player registry on its own, the title blink and fade,
 * joining, leaving, costume stepping and readying in character select, hold-to-quit, and slot
 * restoration after a match. Most tests go through GameTest's ToSelect and Press and read a slot's
 * state from its anchored y: 0 when joined, 1100 when empty, -1100 when ready.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Costumes = GM_GameManager.Costumes;

public class MenuTests : GameTest
{
	[Fact]
	public void PlayerRegistryCountsJoinsOnceAndForgetsCostumesOnLeave()
	{
		// Clearing the engine and the static instance lets a bare GameManager be built outside any
		// scene; one frame step lets it initialise.
		Engine.Reset();
		GM_GameManager.instance = null;
		var manager = new GameObject("GameManager").AddComponent<GM_GameManager>();
		Engine.Step(Scenes.Frame);
		// A skin set for a player not yet added is ignored; adding twice counts once, and removing
		// brings the costume back to Unicorn.
		manager.SetPlayerSkin(2, Costumes.Drache);
		Assert.False(manager.PlayerExists(2));
		Assert.Equal(Costumes.Unicorn, manager.GetPlayerSkin(2));
		manager.AddPlayer(2);
		manager.AddPlayer(2);
		Assert.Equal(1, manager.GetNumberOfPlayers());
		Assert.Equal(Costumes.Unicorn, manager.GetPlayerSkin(2));
		manager.SetPlayerSkin(2, Costumes.Drache);
		Assert.Equal(Costumes.Drache, manager.GetPlayerSkin(2));
		manager.RemovePlayer(2);
		manager.RemovePlayer(2);
		Assert.Equal(0, manager.GetNumberOfPlayers());
		Assert.Equal(Costumes.Unicorn, manager.GetPlayerSkin(2));
	}

	[Fact]
	public void TitleBlinksAndStartFadesIntoCharacterSelect()
	{
		var pressStart = Find<StartScreen>().pressStart.gameObject;
		// Press Start blinks: hidden at 1.9 s, shown at 2.2 s, hidden again at 2.7 s.
		Scenes.Wait(1.9f);
		Assert.False(pressStart.activeSelf);
		Scenes.Wait(0.3f);
		Assert.True(pressStart.activeSelf);
		Scenes.Wait(0.5f);
		Assert.False(pressStart.activeSelf);
		// Start fades the screen fully dark within 1.2 s; it stays dark while character select
		// loads, then clears over the next 1.2 s.
		Press("Start_P3", 1.2f);
		Assert.Equal(1, Camera.main.GetComponent<CameraFade>().texture.color.a, 1);
		WaitFor(1);
		Assert.Equal(1, Camera.main.GetComponent<CameraFade>().texture.color.a, 1);
		Scenes.Wait(1.2f);
		Assert.Equal(0, Camera.main.GetComponent<CameraFade>().texture.color.a, 1);
	}

	[Fact]
	public void StartJoinsAndLeavesASlot()
	{
		ToSelect();
		// Slot index 2 belongs to player 3.
		var slot = Game.gm_Menu._playerSlots[2];
		var joinText = slot.backgroundText.text;
		Press("Start_P3", 0.55f);
		Assert.True(Game.PlayerExists(3));
		// Joining slides the slot to y 0 and shifts the menu root sideways.
		Assert.Equal(0, Y(slot));
		Assert.NotEqual(0, Game.gm_Menu.root.transform.localPosition.x);
		Assert.Contains("sound enter", output.ToString());
		Press("Submit_P3", 0.6f);
		Assert.Equal("Ready", slot.backgroundText.text);
		// The second Submit unreadies, so Start can then leave: the slot returns to y 1100, grey
		// background and its first text.
		Press("Submit_P3", 0.6f);
		Press("Start_P3", 0.6f);
		Assert.False(Game.PlayerExists(3));
		Assert.Equal(1100, Y(slot));
		Assert.Equal("greyBG", slot.background.sprite.name);
		Assert.Equal(joinText, slot.backgroundText.text);
	}

	[Fact]
	public void StickStepsCostumesBothWaysWithAPause()
	{
		ToSelect();
		Press("Start_P1", 1);
		var slot = Game.gm_Menu._playerSlots[0];
		// Left from Unicorn wraps to Elefant at once and, held, steps on to Drache within 0.3 s,
		// dimming the arrow; the keyboard axis steps the other way, through Elefant back to
		// Unicorn within 0.7 s.
		Input.SetAxis("Horizontal_P1", -1);
		Scenes.Wait(0.1f);
		Assert.Equal(Costumes.Elefant, Game.GetPlayerSkin(1));
		Assert.True(slot.leftArrow.color.a < 1);
		Assert.Contains("sound switchCharacter", output.ToString());
		Scenes.Wait(0.3f);
		Assert.Equal(Costumes.Drache, Game.GetPlayerSkin(1));
		Assert.Equal("dragon", slot.GetComponent<Image>().sprite.name);
		Input.SetAxis("Horizontal_P1", 0);
		Input.SetAxis("KeyHorizontal_P1", 1);
		Scenes.Wait(0.7f);
		Assert.Equal(Costumes.Unicorn, Game.GetPlayerSkin(1));
	}

	[Fact]
	public void MatchStartsOnceEveryJoinedPlayerIsReady()
	{
		ToSelect();
		Press("Start_P1", 1);
		Press("Submit_P1", 0.6f);
		var slot = Game.gm_Menu._playerSlots[0];
		Assert.Equal("Ready", slot.backgroundText.text);
		Assert.Equal("unicornBG", slot.background.sprite.name);
		Assert.Equal(-1100, Y(slot));
		Assert.Contains("sound submit", output.ToString());
		// A single ready player does not start the match: scene 1 remains two seconds later.
		Scenes.Wait(2);
		Assert.Equal(1, Scene);
		Press("Submit_P1", 0.6f);
		Assert.Equal(0, Y(slot));
		Press("Start_P2", 1);
		// With two joined, one ready is not enough; once both are, the music turns to wind and
		// scene 2 loads.
		Press("Submit_P2", 2);
		Assert.Equal(1, Scene);
		Press("Submit_P1", 1);
		Assert.Equal("wind", Game.gm_Audio.GetComponent<AudioSource>().clip.name);
		WaitFor(2);
		Assert.Equal(2, Scene);
	}

	[Fact]
	public void HoldingQuitForTwoSecondsQuits()
	{
		ToSelect();
		var quitScreen = Game.gm_Menu.quitScreen;
		var credits = Game.gm_Menu.credits.GetComponentInChildren<Text>();
		// Holding Quit raises quit screen and credits alpha together, about 0.8 at 1.5 s;
		// releasing drops both to 0, and a fresh hold quits between 1.9 and 2.1 s.
		Input.Hold("Quit_P2");
		Scenes.Wait(1.5f);
		Assert.InRange(quitScreen.color.a, 0.7f, 0.9f);
		Assert.Equal(quitScreen.color.a, credits.color.a);
		Input.Release("Quit_P2");
		Scenes.Wait(0.1f);
		Assert.Equal(0, quitScreen.color.a);
		Assert.Equal(0, credits.color.a);
		Input.Hold("Quit_P2");
		Scenes.Wait(1.9f);
		Assert.False(Application.quitting);
		Scenes.Wait(0.2f);
		Assert.True(Application.quitting);
	}

	[Fact]
	public void JoinedPlayersGetTheirSlotsBackAfterAMatch()
	{
		ToMatch(2);
		// Returning after a two-player match restores slots 0 and 1 to y 0 with player 2's
		// reindeer costume, while slot 2 stays empty at 1100.
		Game.ChangeScene(1);
		WaitFor(1);
		Scenes.Wait(1);
		var slots = Game.gm_Menu._playerSlots;
		Assert.Equal(0, Y(slots[0]));
		Assert.Equal(0, Y(slots[1]));
		Assert.Equal(1100, Y(slots[2]));
		Assert.Equal("reindeer", slots[1].GetComponent<Image>().sprite.name);
		Assert.Equal("reindeerBG", slots[1].background.sprite.name);
	}
}
