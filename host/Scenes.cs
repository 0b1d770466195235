// The scenes of the build settings and the prefabs, built as the engine would load them: the
// objects that the scripts look up, with their scripts and inspector values. Art is a blank Sprite.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Scenes {
	/// <summary>
	/// A name's index is its build index: Load and LoadLevel(string) both go by position in this
	/// array, so the order must stay.
	/// </summary>
	internal static readonly string[] names = { "Intro", "Menu", "Ajustes", "Acercade", "Puntuacion", "Game" };
	/// <summary>
	/// Set by Prefabs and handed to the spawners when scene 5 is built; building that scene before
	/// Prefabs would hand them null.
	/// </summary>
	static GameObject banana;
	static GameObject[] animals;

	/// <summary>
	/// Prefabs live outside every scene.
	/// </summary>
	internal static void Prefabs() {
		// Engine.Prefab takes the object off the live list, so frames never run the prefab's own
		// scripts and Find never returns it; only the copies Instantiate makes join the scene.
		banana = Prefab("Banana", "Untagged");
		banana.AddComponent<Banana>();
		animals = new[] { Prefab("Leopardo", "Nuevo"), Prefab("Jaguar", "Nuevo"), Prefab("Tigre", "Nuevo") };
		foreach (GameObject a in animals)
			a.AddComponent<VelocidadEnemigo>();
	}

	/// <summary>
	/// Every prefab gets a Rigidbody2D and a Collider2D, which Instantiate copies to each clone.
	/// </summary>
	static GameObject Prefab(string name, string tag) {
		GameObject g = Engine.Prefab(name);
		g.tag = tag;
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<Collider2D>();
		return g;
	}

	static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = "Untagged") {
		GameObject g = new GameObject(name) { tag = tag };
		// The parent is set before the position, so x and y become an offset from the parent; with
		// no parent they are the world position.
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static Text Label(string name, string text, GameObject parent = null) {
		Text t = Obj(name, 0, 0, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// The label is a child named Text, so the value's wording shows through
	/// GetComponentInChildren&lt;Text&gt; on the slider's object.
	/// </summary>
	static Slider Bar(string name, float y, float value, string text) {
		Slider s = Obj(name, 0, y).AddComponent<Slider>();
		s.value = value;
		Label("Text", text, s.gameObject);
		return s;
	}

	internal static void Build(int level) {
		// Printed on every load, including the first one from Host.Start.
		Console.WriteLine("scene " + names[level]);
		// The MainCamera tag lets Camera.main find this camera, and each scene's controlling
		// scripts are added to it.
		GameObject cam = Obj("Main Camera", 0, 0, null, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		switch (level) {
		case 0:
			cam.AddComponent<Scr_Intro>();
			cam.AddComponent<PlayerSettings>();
			foreach (string s in new[] { "Sonido_fondo", "Sonido_splash", "Sonido_lanzar", "Sonido_damage" }) {
				// Only the background sound stays untagged; the other three take the Sonidos tag,
				// so a lookup by that tag reaches the effect sounds alone.
				GameObject g = Obj(s, 0, 0, null, s == "Sonido_fondo" ? "Untagged" : "Sonidos");
				g.AddComponent<AudioSource>();
				g.AddComponent<ObjetoInmortal>();
			}
			// Only scene 0 builds the sound objects and the Dificultad label; no later scene adds
			// them.
			Label("Dificultad", "0").gameObject.AddComponent<ObjetoInmortal>();
			break;
		case 1:
			cam.AddComponent<Scr_Menu>();
			break;
		case 2:
			Scr_Ajustes ajustes = cam.AddComponent<Scr_Ajustes>();
			cam.AddComponent<PlayerSettings>();
			// The three sliders are built at y 1, 0 and -1 with values 1, 1 and 0 and labels On,
			// On and Fácil.
			ajustes.music = Bar("Slider_music", 1, 1, "On");
			ajustes.sound = Bar("Slider_sound", 0, 1, "On");
			ajustes.dific = Bar("Slider_dificulty", -1, 0, "Fácil");
			break;
		case 3:
			cam.AddComponent<Scr_AcercaDe>();
			break;
		case 4:
			cam.AddComponent<Scr_Puntuacion>();
			cam.AddComponent<PlayerSettings>();
			Label("Text", "", Obj("P_facil", 0, 1));
			Label("Text", "", Obj("P_normal", 0, 0));
			Label("Text", "", Obj("P_dificil", 0, -1));
			break;
		case 5:
			Scr_Game game = cam.AddComponent<Scr_Game>();
			// The two sprites are told apart only by name, and Btn_pausa starts with Pause.
			game.Play = new Sprite { name = "Play" };
			game.Pause = new Sprite { name = "Pause" };
			cam.AddComponent<PlayerSettings>();
			Obj("Monkey", 0, -3.5f).AddComponent<Animator>();
			// Each spawner gets its prefabs as an array, and the animals keep the order Leopardo,
			// Jaguar, Tigre.
			Obj("G_Banana", 0, -3).AddComponent<G_Bananas>().obj = new[] { banana };
			Obj("G_Enemigos", 0, 4).AddComponent<G_Enemigos>().obj = animals;
			// Score and Daño each hold their text in a child label, which is found by the parent's
			// name through GetComponentInChildren.
			Label("Puntos", "0", Obj("Score", -3, 2.7f));
			Label("Text", "3", Obj("Daño", 3, 2.7f));
			Obj("Pausa", 0, 0);
			Obj("Btn_pausa", 3.5f, 2.7f).AddComponent<Image>().sprite = game.Pause;
			GameObject over = Obj("GameOver", 0, 0);
			Label("Maxima", "", over);
			Label("Total", "", over);
			// Out of view until the game over delay places them.
			Obj("Btn_retry", 0, -8000, over).AddComponent<RectTransform>();
			// The RectTransform replaces the Transform but keeps its parent and the -8000 offset.
			Obj("Btn_menu", 0, -8000, over, "BackFin").AddComponent<RectTransform>();
			// The ground at y -4 and the limit at y 6 take part only in the contacts that the
			// host's hit command sends.
			GameObject suelo = Obj("Suelo", 0, -4);
			suelo.AddComponent<Collider2D>();
			suelo.AddComponent<D_EnemigoDanio>();
			Obj("Limite", 0, 6, null, "Limites").AddComponent<Collider2D>();
			break;
		}
	}
}
