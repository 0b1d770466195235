/*
 * Drives the whole game through Host.Start and Host.Command as a player would, one xUnit test per
 * job, and checks the results on the engine's live objects, the loaded scene and PlayerPrefs. The
 * constructor gives each test a fresh start with its own empty prefs file, and Dispose deletes
 * that file. Tests that need a second launch call Host.Start again on the same file, so saved
 * settings carry over. Timing is counted in frames of 0.02 seconds, so "wait 2" runs 100 frames
 * and each accepted click or press adds one more. Parallel runs are disabled for the assembly
 * because the engine's objects, timers and PlayerPrefs are static and shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of JOBS.md: the game started afresh through the start, played with its typed commands.
/// </summary>
public class JobTests : IDisposable {
	/// <summary>
	/// Each test instance gets a fresh file name. The constructor deletes the empty file so the run
	/// starts with no saved keys, and Dispose deletes whatever the run wrote.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	public JobTests() {
		File.Delete(prefs);
		Host.Start(prefs);
	}

	public void Dispose() { File.Delete(prefs); }

	static void Play(params string[] lines) {
		foreach (string line in lines)
			Host.Command(line);
	}

	/// <summary>
	/// Takes the first Text on the object or below it, so a slider or a score holder gives its
	/// child label's text.
	/// </summary>
	static string Label(string name) { return GameObject.Find(name).GetComponentInChildren<Text>().text; }
	static string[] Labels(params string[] names) { return names.Select(Label).ToArray(); }
	static AudioSource Sound(string name) { return GameObject.Find(name).GetComponent<AudioSource>(); }
	static Vector3 Local(string name) { return GameObject.Find(name).transform.localPosition; }
	static float Fall(string name) { return GameObject.Find(name).GetComponent<Rigidbody2D>().velocity.y; }
	/// <summary>
	/// Counts only live objects, since Remove takes destroyed ones off Engine.objects.
	/// </summary>
	static int Count(string name) { return Engine.objects.Count(g => g.name == name); }
	static GameObject[] Animals() { return GameObject.FindGameObjectsWithTag("Enemigo"); }
	/// <summary>
	/// These are the local positions of a panel that is shown and of one parked out of view.
	/// </summary>
	static readonly Vector3 visible = new Vector3(0, -80, 0), hidden = new Vector3(0, -8000, 0);

	[Fact]
	public void Launch_applies_settings_then_opens_the_menu() {
		Assert.True(Sound("Sonido_fondo").isPlaying);
		Assert.Equal(1, Sound("Sonido_damage").volume);
		Assert.Equal("0", Label("Dificultad"));
		// 1.9 s is 95 frames and the intro is still up; five frames later the menu takes presses.
		Play("wait 1.9");
		Assert.Equal(0, Application.loadedLevel);
		Play("wait 0.1", "press pantallaJuego");
		Assert.Equal(5, Application.loadedLevel);
		Assert.True(Sound("Sonido_fondo").isPlaying);
		Assert.Equal("0", Label("Dificultad"));
	}

	[Theory]
	[InlineData("pantallaAjustes", 2), InlineData("pantallaAcercade", 3), InlineData("pantallaPuntuacion", 4), InlineData("pantallaJuego", 5)]
	public void Menu_opens_each_screen(string button, int level) {
		Play("wait 2", "press " + button);
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void About_goes_back_to_the_menu() {
		Play("wait 2", "press pantallaAcercade", "press pantallaMenu");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Settings_toggle_save_and_apply_on_the_next_launch() {
		Play("wait 2", "press pantallaAjustes");
		Assert.Equal(new[] { "On", "On", "Fácil" }, Labels("Slider_music", "Slider_sound", "Slider_dificulty"));
		// Each press steps one setting, and the change must show at once on the sounds and the
		// labels.
		Play("press musica", "press sonido", "press dificultad");
		Assert.False(Sound("Sonido_fondo").isPlaying);
		Assert.Equal(0, Sound("Sonido_lanzar").volume);
		Assert.Equal(new[] { "Off", "Off", "Normal", "1" }, Labels("Slider_music", "Slider_sound", "Slider_dificulty", "Dificultad"));
		// Difficulty steps Fácil, Normal, Difícil and back to Fácil; the Dificultad label shows
		// the same steps as 0, 1 and 2.
		Play("press dificultad", "press dificultad");
		Assert.Equal(new[] { "Fácil", "0" }, Labels("Slider_dificulty", "Dificultad"));
		Play("press dificultad", "press dificultad", "press pantallaMenu");
		Assert.Equal(1, Application.loadedLevel);

		// A second launch on the same prefs file must bring back Off, Off and Difícil before the
		// settings screen is even opened.
		Host.Start(prefs);
		Assert.False(Sound("Sonido_fondo").isPlaying);
		Assert.All(GameObject.FindGameObjectsWithTag("Sonidos"), g => Assert.Equal(0, g.GetComponent<AudioSource>().volume));
		Play("wait 2", "press pantallaAjustes");
		Assert.Equal(new[] { "Off", "Off", "Difícil", "2" }, Labels("Slider_music", "Slider_sound", "Slider_dificulty", "Dificultad"));
		Play("press sonido");
		Assert.Equal("On", Label("Slider_sound"));
		Assert.True(Sound("Sonido_splash").isPlaying);
		Assert.All(GameObject.FindGameObjectsWithTag("Sonidos"), g => Assert.Equal(1, g.GetComponent<AudioSource>().volume));
	}

	[Fact]
	public void Best_scores_show_and_reset() {
		// The key is written straight to PlayerPrefs before the scores screen reads it.
		PlayerPrefs.SetInt("dif_normal", 7);
		Play("wait 2", "press pantallaPuntuacion");
		Assert.Equal(new[] { "0", "7", "0" }, Labels("P_facil", "P_normal", "P_dificil"));
		Play("press resetPoints");
		Assert.Equal(new[] { "0", "0", "0" }, Labels("P_facil", "P_normal", "P_dificil"));
		Assert.Equal(-1, PlayerPrefs.GetInt("dif_normal", -1));
		Play("press pantallaMenu");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Throw_only_inside_the_band_and_seven_at_most() {
		// Screen point (400, 500) is world (0, 2) through the 800×600 camera at 100 pixels a unit,
		// which lies inside the throwing band.
		Play("wait 2", "press pantallaJuego", "click 400 500");
		Assert.Equal(new Vector2(0, 9), GameObject.Find("Banana(Lanzada)").GetComponent<Rigidbody2D>().velocity);
		Assert.Equal("Lanzar", GameObject.Find("Monkey").GetComponent<Animator>().trigger);
		Assert.True(Sound("Sonido_lanzar").isPlaying);
		Assert.Equal(1, Count("Banana(Clone)"));
		// Screen (400, 40) is world y -2.6, outside the band, so no second banana is thrown.
		Play("click 400 40");
		Assert.Equal(1, Count("Banana(Lanzada)"));
		// Together with the first throw this makes eight clicks at world (-3, 0) or (0, 2), yet no
		// more than seven bananas are thrown.
		for (int i = 0; i < 7; i++)
			Play("click 100 300");
		Assert.Equal(7, Count("Banana(Lanzada)"));
	}

	[Fact]
	public void Animals_come_every_one_to_three_seconds_by_difficulty() {
		Play("wait 2", "press pantallaJuego", "wait 0.9");
		Assert.Empty(Animals());
		// 30 s is 1500 frames; one animal every 1 to 3 s gives between 10 and 30.
		Play("wait 30");
		Assert.InRange(Animals().Length, 10, 30);
		Assert.All(Animals(), g => Assert.Equal("Leopardo(Clone)", g.name));
		Assert.Equal(new Vector3(0, 4, 0), Animals()[0].transform.position);

		PlayerPrefs.SetFloat("dificultad", 2);
		Host.Start(prefs);
		Play("wait 2", "press pantallaJuego", "wait 60");
		// On the hardest difficulty, after 60 s each kind has come, and each kind falls at its own
		// speed.
		Assert.Equal(new[] { -3f, -5f, -7f }, new[] { Fall("Leopardo(Clone)"), Fall("Jaguar(Clone)"), Fall("Tigre(Clone)") });
	}

	[Fact]
	public void Hit_scores_a_thrown_banana_and_frees_its_slot() {
		// The first hit uses the unthrown Banana(Clone) and must score nothing.
		Play("wait 2", "press pantallaJuego", "wait 3", "click 400 500", "click 400 500", "hit Banana(Clone) Leopardo(Clone)");
		Assert.Equal("0", Label("Score"));
		GameObject animal = GameObject.Find("Leopardo(Clone)"), banana = GameObject.Find("Banana(Lanzada)");
		Play("hit Banana(Lanzada) Leopardo(Clone)");
		Assert.Equal("1", Label("Score"));
		Assert.True(Sound("Sonido_splash").isPlaying);
		// Both objects are removed at once by the hit.
		Assert.False(animal.live || banana.live);
		Assert.Equal(1, Camera.main.GetComponent<Scr_Game>().lanzadas);
		// A banana that reaches Limite is removed and its slot is freed.
		Play("hit Banana(Lanzada) Limite");
		Assert.Equal(0, Count("Banana(Lanzada)"));
		Assert.Equal(0, Camera.main.GetComponent<Scr_Game>().lanzadas);
	}

	[Fact]
	public void Game_over_at_zero_lives_keeps_the_best_per_difficulty() {
		// After 13 s an animal is up; one hit scores 1 and one ground contact costs one of the
		// three lives.
		Play("wait 2", "press pantallaJuego", "wait 13", "click 400 500", "click 400 500", "hit Banana(Lanzada) Leopardo(Clone)", "hit Leopardo(Clone) Suelo");
		Assert.Equal("2", Label("Daño"));
		Assert.True(Sound("Sonido_damage").isPlaying);
		// Two more ground contacts take the last two lives.
		Play("hit Leopardo(Clone) Suelo", "hit Leopardo(Clone) Suelo");
		Assert.Equal(visible, Local("GameOver"));
		Assert.Equal(new[] { "Nueva Puntuacion Máxima", "1" }, Labels("Maxima", "Total"));
		Assert.Equal(new[] { 1, -1 }, new[] { PlayerPrefs.GetInt("dif_facil", -1), PlayerPrefs.GetInt("dif_normal", -1) });
		Assert.Equal(hidden, Local("Btn_retry"));
		// After game over, throwing, hitting and pausing change nothing, and within 2 s the
		// buttons reach their places.
		Play("click 400 500", "hit Banana(Lanzada) Leopardo(Clone)", "press pausarJuego", "pause", "wait 2");
		Assert.Equal(1, Count("Banana(Lanzada)"));
		Assert.Equal("1", Label("Score"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new Vector3(200, -200, 0), Local("Btn_retry"));
		Assert.Equal(new Vector3(-200, -200, 0), Local("Btn_menu"));

		// After a restart and three more lost lives, the best score for the easy difficulty stays
		// 1.
		Play("press reiniciarJuego", "wait 10", "hit Leopardo(Clone) Suelo", "hit Leopardo(Clone) Suelo", "hit Leopardo(Clone) Suelo");
		Assert.Equal(new[] { "Mejor Puntuación", "1" }, Labels("Maxima", "Total"));
		Assert.Equal(1, PlayerPrefs.GetInt("dif_facil", -1));
	}

	[Fact]
	public void Pause_freezes_and_resumes() {
		// While the game is paused, a click throws nothing and 5 s bring no animals.
		Play("wait 2", "press pantallaJuego", "press pausarJuego", "click 400 500", "wait 5");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(visible, Local("Pausa"));
		Assert.Equal("Play", GameObject.Find("Btn_pausa").GetComponent<Image>().sprite.name);
		Assert.Equal(0, Count("Banana(Lanzada)"));
		Assert.Empty(Animals());
		Play("press pausarJuego");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(hidden, Local("Pausa"));
		Assert.Equal("Pause", GameObject.Find("Btn_pausa").GetComponent<Image>().sprite.name);
		// The host's pause command pauses the game too.
		Play("pause");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Restart_loads_the_game_afresh_and_menu_leaves() {
		Play("wait 2", "press pantallaJuego", "wait 6.5", "click 400 500", "hit Banana(Lanzada) Leopardo(Clone)", "hit Leopardo(Clone) Suelo", "press pausarJuego");
		Assert.Equal(new[] { "1", "2" }, Labels("Score", "Daño"));
		// A restart reloads the game scene with score 0, three lives, normal time and the pause
		// panel hidden.
		Play("press reiniciarJuego");
		Assert.Equal(new[] { "0", "3" }, Labels("Score", "Daño"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(hidden, Local("Pausa"));
		Assert.Empty(Animals());
		Play("press pantallaMenu");
		Assert.Equal(1, Application.loadedLevel);
	}
}
