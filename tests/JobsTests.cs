/*
 * Exercises the game's scripts through the host. Each test resets the static input and engine
 * state with Start, which loads a scene that Program.Build makes. The test then drives it with
 * button presses, clicks and frames, and checks texts, button states, which objects are visible,
 * and GestionNiveaux's totals. Select turns a map cell into the screen point that the stub camera
 * maps back onto that cell, so a click lands on a zone. Engine, Input and the game's totals are
 * static, so tests run one at a time and each begins with Start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobsTests {

	/// <summary>
	/// Read only after Start has loaded a level scene.
	/// </summary>
	static GestionNiveaux Game => GestionNiveaux.gestion;

	/// <summary>
	/// Resets what Engine.Load leaves alone: the build callback, the quit flag, the axes, the mouse
	/// and the map size. The size is set before the load, so the level's Start sees 15, the medium
	/// size.
	/// </summary>
	static void Start(string scene = "Scene_Garnemex") {
		Engine.build = Program.Build;
		Engine.quit = false;
		Input.axes.Clear();
		// This is the centre of the stub's 800 by 600 screen.
		Input.mousePosition = new Vector3(400, 300, 0);
		ScriptMenu2.tailleMap = 15;
		Engine.Load(scene);
	}

	static void Frames(int n) {
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Single throws unless exactly one active zone sits on that cell.
	/// </summary>
	static Zone ZoneAt(int x, int z) => Program.Zones.Single(c => c.transform.position.x == x && c.transform.position.z == z);

	/// <summary>
	/// The stub camera puts one unit at 40 pixels from the screen centre. With the rig at the
	/// origin, Select(1, 0) clicks (440, 300), whose downward ray passes x 1, z 0. This holds only
	/// while the camera has not moved.
	/// </summary>
	static void Select(int x, int z) => Program.Click(400 + 40 * x, 300 + 40 * z);

	/// <summary>
	/// GameObject.Find returns only active objects, so this throws for a hidden one.
	/// </summary>
	static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

	static bool On(string button) => GameObject.Find(button).GetComponent<Button>().interactable;

	static string Texture(Zone zone) => zone.transform.Find("Trottoir").GetComponent<Renderer>().material.mainTexture.name;

	[Fact]
	public void MainMenuHidesLoadsTheTutorialAndQuits() {
		Start("Main menu");
		Program.Press("newGame");
		Assert.Null(GameObject.Find("Main menu"));
		Start("Main menu");
		Program.Press("alaide");
		Assert.Equal("Tuto", Application.loadedLevelName);
		Start("Main menu");
		Program.Press("quitGame");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MapSizesSetTheMapAndTheWinThreshold() {
		// Each size name comes with its cells per side and its disciple threshold; petit gives 11
		// × 11 = 121 zones.
		foreach (var (size, cells, threshold) in new[] { ("petit", 11, 1000), ("moyen", 15, 2100), ("grand", 21, 3800) }) {
			Start("Main menu");
			Program.Press(size);
			Assert.Equal("Scene_Garnemex", Application.loadedLevelName);
			Assert.Equal(cells * cells, Program.Zones.Length);
			Assert.Equal(cells, Program.Zones.Select(z => z.transform.position.x).Distinct().Count());
			Assert.Equal(threshold, Demarrage.nbreDisciplePourGagner);
		}
	}

	[Fact]
	public void TutorialHidesItsButtonsAndGoesBack() {
		Start("Tuto");
		Program.Press("appui");
		Assert.Null(GameObject.Find("Button1"));
		Program.Press("appui2");
		Assert.Null(GameObject.Find("Button2"));
		Program.Press("appui3");
		Assert.Equal("Main menu", Application.loadedLevelName);
	}

	[Fact]
	public void NoDisciplesLeftIsGameOver() {
		Start();
		// setDiscipleTotal adds to the total, so adding the negation brings it to zero. The game
		// over load happens at the end of the next frame.
		Game.setDiscipleTotal(-Game.getDiscipleTotal());
		Frames(1);
		Assert.Equal("GameOver", Application.loadedLevelName);
		Program.Press("retourMenu");
		Assert.Equal("Main menu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSetUp() {
		Start();
		var temple = GameObject.Find("Temple").GetComponent<Zone>();
		// The temple has type 4, the same type a captured ally gets.
		Assert.Equal(4, temple.zoneType);
		Assert.Equal(new Vector3(0, 0, 0), temple.transform.position);
		string[] textures = { "Neutral", "Bad", "Good", "Ally" };
		foreach (var zone in Program.Zones.Where(z => z != temple)) {
			// The ring is the larger of |x| and |z|, so (3, -2) is on ring 3. Any zone that is not
			// neutral (1) must be bad or good (2 or 3) and lie on rings 2 to 4.
			float ring = Mathf.Max(Mathf.Abs(zone.transform.position.x), Mathf.Abs(zone.transform.position.z));
			Assert.True(zone.zoneType == 1 || zone.zoneType <= 3 && ring >= 2 && ring <= 4, "zone " + zone.zoneType + " on ring " + ring);
			// Types 1 to 4 map in order to the textures Neutral, Bad, Good and Ally.
			Assert.Equal(textures[zone.zoneType - 1], Texture(zone));
		}
		foreach (string hidden in new[] { "cubedebase", "cubedebase2", "cubedebase3", "cubedebase4", "cubedebase5", "cubedebase6", "Information", "Spot", "ButtonRitual", "Etage 2", "Etage 3", "Etage 4", "Etage 5" })
			Assert.Null(GameObject.Find(hidden));
		// The level starts at 30 of 30 disciples, full adoration and influence, level 1, and the
		// first of four actions in turn 0.
		Assert.Equal(new[] { "30/30", "100/100", "100/100", "1", "1/4", "Turn 0" },
			new[] { "Disciple", "Adoration", "Influence", "Level", "TurnInfo", "Turn" }.Select(Text));
	}

	[Fact]
	public void SelectingAZoneShowsItsPanel() {
		Start();
		Select(1, 0);
		var zone = ZoneAt(1, 0);
		Assert.Equal(zone.transform.position, GameObject.Find("Spot").transform.position);
		Assert.Equal("Disciples : " + zone.disciples, Text("TextDiscip"));
		Assert.Equal("Adoration : " + zone.adoration, Text("TextAdo"));
		Assert.Equal("Influence : " + zone.influence, Text("TextInflu"));
		Assert.Equal("Ennemy", Text("Ally"));
		// The neutral zone next to the temple can only be captured, while the temple itself,
		// selected below, offers every action except capture.
		Assert.Equal(new[] { false, false, true, false }, new[] { "Emissaire", "Ceremonie", "Capturer", "Ameliorer" }.Select(On));
		Select(3, 3);
		Assert.False(On("Capturer"));
		Select(0, 0);
		Assert.Equal("Ally", Text("Ally"));
		Assert.Equal(new[] { true, true, false, true }, new[] { "Emissaire", "Ceremonie", "Capturer", "Ameliorer" }.Select(On));
	}

	[Fact]
	public void ClosingThePanelAndBlockingSelection() {
		Start();
		Select(1, 0);
		Program.Press("fermeFenetre");
		Assert.Null(GameObject.Find("Spot"));
		Assert.Null(GameObject.Find("Information"));
		// Pixel (10, 10) maps to x -9.75, z -7.25, outside the 15-cell map. The ray hits only the
		// terrain, and the panel stays closed.
		Program.Click(10, 10);
		Assert.Null(GameObject.Find("Information"));
		// noSelection blocks zone selection until selection is pressed.
		Program.Press("noSelection");
		Select(1, 0);
		Assert.Null(GameObject.Find("Information"));
		Program.Press("selection");
		Select(1, 0);
		Assert.NotNull(GameObject.Find("Information"));
	}

	[Fact]
	public void EmissaryGainsOrLosesInfluenceWithinItsBounds() {
		Start();
		Select(0, 0);
		// Influence drops from 100 to 50. At full adoration an emissary gains 12 and uses an
		// action, giving 2/4.
		Game.setInfluenceTotale(-50);
		Program.Press("envoiEmissaire");
		Assert.Equal(50 + 12, Game.getInfluenceTotale());
		Assert.Equal("2/4", Text("TurnInfo"));
		Game.setAdorationTotale(-100);
		Program.Press("envoiEmissaire");
		// At zero adoration the emissary loses 11 instead.
		Assert.Equal(62 - 11, Game.getInfluenceTotale());
		Game.setInfluenceTotale(-100);
		Program.Press("envoiEmissaire");
		// From low influence a loss stops at 1, and below, at full adoration, a gain stops at the
		// maximum 100.
		Assert.Equal(1, Game.getInfluenceTotale());
		Game.setAdorationTotale(100);
		Game.setInfluenceTotale(95);
		Program.Press("envoiEmissaire");
		Assert.Equal(100, Game.getInfluenceTotale());
	}

	[Fact]
	public void CeremonyGainsAdorationOrCostsDisciples() {
		Start();
		Select(0, 0);
		Game.setAdorationTotale(-50);
		Program.Press("ceremonie");
		int adoration = Game.getAdorationTotale(), disciples = Game.getDiscipleTotal();
		// A ceremony either adds 30 adoration, taking 50 to 80, or costs 10 disciples, taking 30
		// to 20.
		Assert.True(adoration == 80 && disciples == 30 || adoration == 50 && disciples == 20, adoration + " " + disciples);
	}

	[Fact]
	public void TempleUpgradeNeedsDisciples() {
		Start();
		Select(0, 0);
		// With 30 disciples the upgrade fails. Adding 71 gives 101, which is enough for level 2.
		// That upgrade costs 5 adoration and gives 6 actions a turn.
		Program.Press("amelioration");
		Assert.Equal("1", Text("Level"));
		Assert.Null(GameObject.Find("Etage 2"));
		Game.discipleMax = 1000;
		Game.setDiscipleTotal(71);
		Program.Press("amelioration");
		Assert.Equal("2", Text("Level"));
		Assert.NotNull(GameObject.Find("Etage 2"));
		Assert.Equal(95, Game.getAdorationTotale());
		Assert.Equal("1/6", Text("TurnInfo"));
		// At 101 disciples level 3 is refused, but 201 passes; that upgrade costs 9 adoration and
		// gives 8 actions.
		Program.Press("amelioration");
		Assert.Equal("2", Text("Level"));
		Game.setDiscipleTotal(100);
		Program.Press("amelioration");
		Assert.Equal("3", Text("Level"));
		Assert.NotNull(GameObject.Find("Etage 3"));
		Assert.Equal(95 - 9, Game.getAdorationTotale());
		Assert.Equal("1/8", Text("TurnInfo"));
	}

	// A capture's price grows with the zone's distance from the temple, along x or z.
	[Fact]
	public void CaptureMakesAnAllyAndPaysInfluence() {
		Start();
		// A good zone on ring 6, far from the temple, costs between 30 and 99 influence.
		var zone = ZoneAt(0, 6);
		zone.setZoneType(3);
		Select(0, 6);
		Program.Press("capturer");
		Assert.InRange(100 - Game.getInfluenceTotale(), 30, 99);
		zone = ZoneAt(1, 0);
		Select(1, 0);
		// The price multiplier by type: neutral 2, bad 3, good 1.
		int mul = new[] { 2, 3, 1 }[zone.zoneType - 1];
		for (int i = 0; i < 200 && zone.zoneType != 4; i++) {
			// Influence is set to 1000 so the amount paid can be measured from the maximum. This
			// assumes the setter caps the value at that maximum.
			Game.setInfluenceTotale(1000);
			int max = Game.influenceMax, discipleMax = Game.discipleMax, adorationMax = Game.adorationMax;
			Program.Press("capturer");
			int paid = max - Game.getInfluenceTotale();
			if (zone.zoneType == 4) {
				// A success costs from 51 to 150 times mul over 10, and a failure from 51 to 150
				// times mul over 4. For a neutral zone, that is 10 to 30 on success and 25 to 75
				// on failure.
				Assert.InRange(paid, 51 * mul / 10, 150 * mul / 10);
				// A capture adds the zone's disciples and adoration to the maxima.
				Assert.Equal(discipleMax + zone.disciples, Game.discipleMax);
				Assert.Equal(adorationMax + zone.adoration, Game.adorationMax);
				Assert.Equal("Ally", Texture(zone));
				Assert.Equal("Ally", Text("Ally"));
			} else
				Assert.InRange(paid, 51 * mul / 4, 150 * mul / 4);
		}
		Assert.Equal(4, zone.zoneType);
		// The chance of failing is the draw's share of the influence, also when the influence is larger than the draw.
		int failures = 0;
		for (int i = 0; i < 30; i++) {
			// Each try resets the zone to good and selects it again. The influence of 1000 is cut
			// to the raised maximum of 151.
			zone.setZoneType(3);
			Select(1, 0);
			Game.influenceMax = 151;
			Game.setInfluenceTotale(1000);
			Program.Press("capturer");
			if (zone.zoneType != 4)
				failures++;
		}
		Assert.True(failures > 0);
	}

	[Fact]
	public void TurnEndsAfterTheLevelsActions() {
		Start();
		Game.discipleMax = 1000;
		// Disciples reach 100. The influence drop tests the turn's end at the floor of 1.
		Game.setDiscipleTotal(70);
		Game.setInfluenceTotale(-1000);
		for (int i = 0; i < 3; i++)
			Program.Press("actionSuivante");
		Assert.Equal("Turn 0", Text("Turn"));
		// The fourth action ends level 1's turn, and the action counter restarts at 1/4. Disciples
		// then fall between 50 and 120, and adoration falls to 96.
		Program.Press("actionSuivante");
		Assert.Equal("Turn 1", Text("Turn"));
		Assert.Equal("1/4", Text("TurnInfo"));
		Assert.InRange(Game.getDiscipleTotal(), 50, 120);
		Assert.Equal(Game.getDiscipleTotal() + "/1000", Text("Disciple"));
		Assert.Equal(96, Game.getAdorationTotale());
		Assert.Equal("96/100", Text("Adoration"));
	}

	[Fact]
	public void ReachingTheThresholdShowsTheRitual() {
		Start();
		Game.discipleMax = 5000;
		// 30 + 2069 = 2099, one short of the 2100 threshold for the medium map. Adding 1 more
		// reaches it and shows the ritual.
		Game.setDiscipleTotal(2100 - 31);
		Assert.Null(GameObject.Find("ButtonRitual"));
		Game.setDiscipleTotal(1);
		Assert.NotNull(GameObject.Find("ButtonRitual"));
	}

	[Fact]
	public void EndingCinematic() {
		Start();
		var hippocampe = GameObject.Find("Hippocampe");
		Program.Press("launchCinematic");
		float start = Time.time;
		// Launching hides all of the UI, moves the hippocampe to y 2 and starts its sound.
		Assert.Null(GameObject.Find("UI"));
		Assert.Equal(new Vector3(0, 2, 0), hippocampe.transform.position);
		Assert.True(hippocampe.GetComponent<AudioSource>().isPlaying);
		// One frame past the 11 s, so that the frame's time, rounded, has reached the wake time.
		Frames(11 * 60 + 1);
		Assert.True(hippocampe.GetComponent<ParticleSystem>().isPlaying);
		Assert.False(hippocampe.GetComponent<Animation>().isPlaying);
		// Five seconds later, plus a margin of 60 frames, the particles stop and the animation
		// plays while the hippocampe moves toward positive x and z.
		Frames(5 * 60 + 60);
		Assert.False(hippocampe.GetComponent<ParticleSystem>().isPlaying);
		Assert.True(hippocampe.GetComponent<Animation>().isPlaying);
		Assert.True(hippocampe.transform.position.x > 0 && hippocampe.transform.position.z > 0);
		while (Application.loadedLevelName != "Main menu")
			Engine.Frame();
		// The main menu loads 21 s after the launch, which is 1260 frames; 21.1 s allows up to
		// 1266.
		Assert.InRange(Time.time - start, 21f, 21.1f);

		Start("test");
		// Load already ran one frame, so the UI is still shown after nine frames and is gone after
		// the tenth.
		Frames(8);
		Assert.NotNull(GameObject.Find("UI"));
		Frames(1);
		Assert.Null(GameObject.Find("UI"));
	}

	[Fact]
	public void CameraMovesWithinItsBoundsAndComesHome() {
		Start();
		var camera = Camera.main.transform;
		Input.axes["Horizontal"] = 1;
		Input.axes["Vertical"] = -1;
		Frames(100);
		// Full right and back input for 100 frames stops the rig at x 10 and z -8.
		Assert.Equal(new Vector3(10, 10, -8), camera.parent.position);
		Input.axes.Clear();
		// With the mouse at the top-left corner and no axes, the rig moves the other way and stops
		// at x -10 and z 12.
		Input.mousePosition = new Vector3(0, 600, 0);
		Frames(200);
		Assert.Equal(new Vector3(-10, 10, 12), camera.parent.position);
		Input.mousePosition = new Vector3(400, 300, 0);
		// The mouse is back at the centre. A scroll of 0.1 moves the camera, not the rig, one unit
		// along z.
		Input.axes["Mouse ScrollWheel"] = 0.1f;
		Frames(1);
		Assert.Equal(new Vector3(-10, 10, 13), camera.position);
		// home brings the rig back to its start at (0, 10, 0).
		Program.Press("home");
		Assert.Equal(new Vector3(0, 10, 0), camera.parent.position);
	}
}
