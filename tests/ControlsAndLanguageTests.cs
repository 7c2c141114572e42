using UnityEngine;
using Xunit;

public class ControlsAndLanguageTests {
	[Fact]
	public void APadReleasingAJoinsTheFirstFreeSlotAndDetachingFreesIt() {
		Game.Start();
		JoypadIndicator indicator = Game.Find<JoypadIndicator>();
		Game.Run("pad 1 Action1", "wait 1");
		Assert.Same(Program.Pad(1), Settings.metagame.inputDevices[1]);
		Assert.Same(Program.Pad(1), Settings.metagame.controlSets[1].Device);
		Assert.True(indicator.controllers[0].activeSelf);
		Assert.True(indicator.audio.isPlaying);

		Game.Run("pad 2 Action4");
		Assert.Same(Program.Pad(2), Settings.metagame.inputDevices[2]);
		InControl.InputManager.DetachDevice(Program.Pad(1));
		Game.Run("wait 1");
		Assert.Null(Settings.metagame.inputDevices[1]);
		Assert.False(indicator.controllers[0].activeSelf);
		Assert.True(indicator.controllers[1].activeSelf);
	}

	[Fact]
	public void ButtonHintShowsTheKeyOfAKeyboardSetAndTheGlyphOfAPad() {
		Game.Start();
		Game.Run("wait 70");
		FetchControlHelp help = Game.Find<MainMenuControl>().fetchControlHelp;
		Assert.Equal("RCONTROL", help.keyText.text);
		Assert.True(help.keyText.enabled);

		Game.Run("pad 1 Action1");
		help.CheckSystem();
		Assert.Same(Settings.metagame.buttonSprites[0], help.padImage.sprite);
		Assert.True(help.padImage.enabled);
		Assert.False(help.keyText.enabled);
	}

	[Fact]
	public void ControlHelpShowsAKeyboardSetsKeysAndAPadsGlyphs() {
		Game.Start();
		Game.Run("pad 1 Action1", "wait 1");
		control_help help = new GameObject("ControlHelp").AddComponent<control_help>();
		help.useText = help.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
		help.sprintText = new GameObject().AddComponent<TMPro.TextMeshProUGUI>();
		help.specialText = new GameObject().AddComponent<TMPro.TextMeshProUGUI>();
		help.switchText = new GameObject().AddComponent<TMPro.TextMeshProUGUI>();
		help.useImg = help.gameObject.AddComponent<UnityEngine.UI.Image>();
		help.sprintImg = new GameObject().AddComponent<UnityEngine.UI.Image>();
		help.specialImg = new GameObject().AddComponent<UnityEngine.UI.Image>();
		help.switchImg = new GameObject().AddComponent<UnityEngine.UI.Image>();
		help.Initialize(0);
		Assert.Equal("RCONT", help.useText.text);
		Assert.Equal("BACKS", help.switchText.text);
		Assert.False(help.useImg.enabled);

		help.Initialize(1);
		Assert.Same(Settings.metagame.buttonSprites[0], help.useImg.sprite);
		Assert.Same(Settings.metagame.buttonSprites[1], help.sprintImg.sprite);
		Assert.True(help.useImg.enabled);
		Assert.False(help.useText.enabled);
	}

	[Fact]
	public void TextsComeFromTheLanguageFiles() {
		Game.Start();
		Assert.Equal("Pelaa", Settings.languages.GetLocString("finnish", "0001"));
		Assert.Equal("Starting in ", Settings.languages.GetLocString("english", "0092"));
		Assert.Null(Settings.languages.GetLocString("english", "9999"));
		Assert.Equal(28, Settings.languages.localizations.Count);

		Localize play = Game.Find<MainMenuControl>().mainmenutButtons[0].Find("label").GetComponent<Localize>();
		Assert.Equal("Play", play.GetComponent<TMPro.TextMeshProUGUI>().text);
		Settings.languages.language = "korean";
		play.Loc();
		Assert.Equal("플레이", play.GetComponent<TMPro.TextMeshProUGUI>().text);
	}
}
