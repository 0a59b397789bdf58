// The game scene's scripts. Scene 1 is not written: each test builds the few objects a script looks up on the
// engine stand-in (screen 640x1136, a main camera of orthographic size 5, so the view is H = 10 high and
// W = 10 * 640 / 1136 wide), drives frames, messages and input, and reads positions, scales, labels and events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test builds its objects fresh in the constructor's reset engine. Dispose fails the test
	/// if any script threw.
	/// </summary>
	public class GameSceneTests : IDisposable
	{
		/// <summary>
		/// With orthographic size 5, the view is H = 10 high and W = 10 * 640 / 1136, about 5.634,
		/// wide.
		/// </summary>
		const float H = 10f, W = H * 640f / 1136f;
		readonly Camera cam;
		/// <summary>
		/// Collects the score carried by each END_GAME event.
		/// </summary>
		readonly List<int> ends = new List<int>();

		public GameSceneTests()
		{
			EngineHost.PersistentDataPath = Directory.CreateTempSubdirectory("quatelio-scene").FullName;
			EngineHost.Reset();
			cam = Obj("Main Camera").AddComponent<Camera>();
			// The MainCamera tag is what Camera.main looks up, so the scripts find this camera
			// through it.
			cam.gameObject.tag = "MainCamera";
		}

		public void Dispose()
		{
			// The list is taken before the reset and asserted after it, so the engine is reset
			// even when the assert fails.
			List<string> exceptions = EngineHost.Exceptions.ToList();
			EngineHost.Reset();
			Assert.Empty(exceptions);
		}

		static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			// The position is set after parenting, so x and y are relative to the parent.
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		// An object whose sprite's texture is widthPx x heightPx (100 pixels a unit).
		static GameObject WithSprite(string name, GameObject parent, float widthPx, float heightPx)
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite { textureRect = new Rect { width = widthPx, height = heightPx } };
			return go;
		}

		static void Near(Vector3 expected, Vector3 actual)
		{
			// Each axis is compared to 3 decimal places.
			Assert.Equal(expected.x, actual.x, 3);
			Assert.Equal(expected.y, actual.y, 3);
			Assert.Equal(expected.z, actual.z, 3);
		}

		// The character inside its level, as the game scene holds it.
		static Quatelio Hero(float x, float y)
		{
			// The hero sits under a Level object, which the tests expect to be destroyed when the
			// game ends.
			GameObject go = Obj("Quatelio", Obj("Level"), x, y);
			go.AddComponent<Rigidbody2D>();
			go.AddComponent<CircleCollider2D>();
			go.AddComponent<Animator>();
			go.AddComponent<AudioSource>();
			return go.AddComponent<Quatelio>();
		}

		// The menu's GameView (with the menu camera hidden, as while a game runs); END_GAME scores are recorded.
		void WatchEndGame()
		{
			GameObject navigation = Obj("NavigationCamera");
			Main.NAV_CAM = navigation.AddComponent<Camera>();
			// Hiding the menu camera lets the tests check that ending the game shows it again.
			navigation.SetActive(false);
			GameView view = Obj("GameView").AddComponent<GameView>();
			view.dispatcher.AddListener(Navigation.GameEvent.END_GAME, (IEvent e) => ends.Add((int)e.data));
		}

		// What the physics engine sends on contact with other.
		static void Hit(Component hero, GameObject other)
		{
			Collision2D col = new Collision2D();
			// The gameObject property is read-only to callers, so it is set through reflection.
			typeof(Collision2D).GetProperty("gameObject").SetValue(col, other);
			hero.gameObject.SendMessage("OnCollisionEnter2D", col);
		}

		static GameObject Spike()
		{
			// The AudioSource sits on the row, which is where the spike test expects the sound to
			// play.
			GameObject row = Obj("Piques");
			row.AddComponent<AudioSource>();
			return Obj("pique", row);
		}

		[Fact]
		public void AFallBelowTheViewScoresTheCameraHeightAndASecondLaterEndsTheGameAndTheLevel()
		{
			WatchEndGame();
			cam.transform.position = new Vector3(0, 42.7f, -10);
			// The hero starts 0.1 above the view's bottom edge at 42.7 - 5 = 37.7.
			Quatelio hero = Hero(0, 42.7f - H / 2 + 0.1f);
			GameObject level = hero.transform.parent.gameObject;
			EngineHost.Frame();
			Assert.False(hero.isFinished());

			// Moving the hero 0.1 below that edge ends the run and plays one sound.
			hero.transform.position = new Vector3(0, 42.7f - H / 2 - 0.1f, 0);
			EngineHost.Frame();
			Assert.True(hero.isFinished());
			Assert.Equal(1, hero.gameObject.audio.PlayCount);
			// After 0.9 s the game has not ended. By 1.1 s, END_GAME has carried 42, the camera's
			// height truncated, the level is destroyed and the menu camera is back.
			EngineHost.RunFor(0.9f);
			Assert.Empty(ends);
			Assert.True(level);

			EngineHost.RunFor(0.2f);
			Assert.Equal(new[] { 42 }, ends);
			Assert.False(level);
			Assert.True(Main.NAV_CAM.gameObject.activeSelf);
			// Two more seconds bring no second END_GAME.
			EngineHost.RunFor(2);
			Assert.Single(ends);
		}

		[Fact]
		public void CrossingASideEdgeWrapsToTheOtherEdge()
		{
			// At x = W/2 + 0.05, about 2.867, the hero is moved to -W/2, about -2.817, with y kept
			// at 3.
			Quatelio hero = Hero(W / 2 + 0.05f, 3);
			EngineHost.Frame();
			Near(new Vector3(-W / 2, 3, 0), hero.transform.position);
			// Sitting exactly on the edge does not wrap it back.
			EngineHost.Frame();
			Near(new Vector3(-W / 2, 3, 0), hero.transform.position);

			hero.transform.position = new Vector3(-W / 2 - 0.05f, 4, 0);
			EngineHost.Frame();
			Near(new Vector3(W / 2, 4, 0), hero.transform.position);
			Assert.False(hero.isFinished());
		}

		[Fact]
		public void LandingOnAPlatformFromAboveBouncesBy3OverItsElasticScalePlus3()
		{
			Quatelio hero = Hero(0, 2);
			GameObject plateforme = Obj("plateforme", null, 0, 1);
			GameObject elastique = Obj("elastique", plateforme);
			// With the elastic at x-scale 0.5, the bounce is 3 / 0.5 + 3 = 9 upward, and the x
			// velocity is kept.
			elastique.transform.localScale = new Vector3(0.5f, 1, 1);
			Animator elastic = elastique.AddComponent<Animator>();
			elastique.AddComponent<AudioSource>();
			EngineHost.Frame();

			hero.rigidbody2D.velocity = new Vector2(1.5f, -4);
			Hit(hero, elastique);
			Assert.Equal(1.5f, hero.rigidbody2D.velocity.x);
			Assert.Equal(3 / 0.5f + 3, hero.rigidbody2D.velocity.y, 4);
			Assert.Equal(new[] { "rebond" }, hero.GetComponent<Animator>().Triggers);
			Assert.Equal(new[] { "elastique" }, elastic.Triggers);
			Assert.Equal(1, elastique.audio.PlayCount);

			// From below, nothing happens.
			hero.transform.position = new Vector3(0, 0.5f, 0);
			hero.rigidbody2D.velocity = new Vector2(0, 2);
			Hit(hero, elastique);
			Assert.Equal(2, hero.rigidbody2D.velocity.y);
			Assert.Single(elastic.Triggers);
			Assert.Equal(1, elastique.audio.PlayCount);
		}

		[Fact]
		public void ASpikeEndsTheRunLiftsTheCharacterSixUnitsThenEndsTheGameOnce()
		{
			WatchEndGame();
			// The camera at 12.5 fixes the END_GAME score at 12.
			cam.transform.position = new Vector3(0, 12.5f, -10);
			Quatelio hero = Hero(1, 11);
			GameObject level = hero.transform.parent.gameObject, spike = Spike();
			EngineHost.Frame();

			// Two hits still give a single trigger and a single sound.
			Hit(hero, spike);
			Hit(hero, spike);
			Assert.True(hero.isFinished());
			// The hero becomes kinematic, stops rotating and loses its collider.
			Assert.True(hero.rigidbody2D.isKinematic);
			Assert.True(hero.rigidbody2D.fixedAngle);
			Assert.False(hero.GetComponent<CircleCollider2D>().enabled);
			Assert.Equal(new[] { "mort" }, hero.GetComponent<Animator>().Triggers);
			Assert.Equal(1, spike.transform.parent.gameObject.audio.PlayCount);

			// After 1.85 s the hero has risen 6 units, from 11 to 17.
			EngineHost.RunFor(1.85f);
			Near(new Vector3(1, 17, 0), hero.transform.position);
			Assert.Empty(ends);
			// END_GAME comes within the next second, and the level is destroyed.
			EngineHost.RunFor(1);
			Assert.Equal(new[] { 12 }, ends);
			Assert.False(level);
		}

		GameObject ftuHint;

		// The platform (elastic 2 units wide at scale 1, its two ends) under the object that draws it.
		GestionPlateformes Platforms(Quatelio hero)
		{
			// The FTU hint object lets the tests check whether drawing hides it.
			ftuHint = Obj("FTU");
			GameObject plateforme = Obj("plateforme", Obj("Plateformes"));
			WithSprite("elastique", plateforme, 200, 20);
			Obj("rond1", plateforme);
			Obj("rond2", plateforme);
			GestionPlateformes gestion = plateforme.transform.parent.gameObject.AddComponent<GestionPlateformes>();
			gestion.quatelio = hero;
			gestion.FTU = ftuHint;
			return gestion;
		}

		static void Stroke(float x1, float y1, float x2, float y2)
		{
			// The press and the release each take one frame.
			EngineHost.SetMouse(new Vector3(x1, y1, 0), true);
			EngineHost.Frame();
			EngineHost.SetMouse(new Vector3(x2, y2, 0), false);
			EngineHost.Frame();
		}

		// A screen pixel's world point: the view spans W x H around the camera.
		Vector3 World(float px, float py)
		{
			// A pixel maps linearly onto the W x H view centred on the camera. For example, (320,
			// 568) is the camera's own x and y.
			return new Vector3(cam.transform.position.x + (px / 640 - 0.5f) * W, cam.transform.position.y + (py / 1136 - 0.5f) * H, 0);
		}

		static float Elastic(Transform plateforme) { return plateforme.Find("elastique").localScale.x; }

		[Fact]
		public void PressAndReleaseDrawsThePlatformBetweenTheTwoPointsAndWakesTheCharacter()
		{
			cam.transform.position = new Vector3(0, 20, -10);
			Quatelio hero = Hero(0, 21);
			hero.rigidbody2D.isKinematic = true;
			Transform plateforme = Platforms(hero).transform.Find("plateforme");
			EngineHost.Frame();

			// The stroke runs from (-1.409, 20) to (1.409, 22.5). The length is about 3.766, and
			// 0.37 times that is a scale of about 1.393.
			Stroke(160, 568, 480, 852);
			Vector3 a = World(160, 568), b = World(480, 852);
			float dx = b.x - a.x, dy = b.y - a.y, length = (float)Math.Sqrt(dx * dx + dy * dy);
			double half = Math.Atan2(dy, dx) / 2;
			Quaternion rotation = plateforme.rotation;
			// The platform is turned about z by atan2(dy, dx), so the quaternion's z and w are the
			// sine and cosine of half that angle.
			Assert.Equal(Math.Sin(half), rotation.z, 4);
			Assert.Equal(Math.Cos(half), rotation.w, 4);
			Near(new Vector3((a.x + b.x) / 2, (a.y + b.y) / 2, 0), plateforme.position);
			float scale = 0.37f * length;
			Assert.InRange(scale, 0.4f, 1.4f);
			Near(new Vector3(scale, 1, 1), plateforme.Find("elastique").localScale);
			// The end caps sit at plus or minus the elastic's half-width, which is 2 units times
			// the scale, halved. Their heights are 0.085 and 0.084.
			Near(new Vector3(-scale * 2 / 2, 0.085f, 0), plateforme.Find("rond1").localPosition);
			Near(new Vector3(scale * 2 / 2, 0.084f, 0), plateforme.Find("rond2").localPosition);
			// Drawing wakes a kinematic hero and hides the hint.
			Assert.False(hero.rigidbody2D.isKinematic);
			Assert.False(ftuHint.activeSelf);
		}

		[Fact]
		public void TheElasticIsClampedAndNothingIsDrawnOnceTheRunIsFinished()
		{
			Quatelio hero = Hero(0, 0);
			Transform plateforme = Platforms(hero).transform.Find("plateforme");
			EngineHost.Frame();

			// A 20-pixel stroke is about 0.176 units long, and times 0.37 that is about 0.065, so
			// the scale is clamped up to 0.4.
			Stroke(300, 500, 320, 500);
			Assert.Equal(0.4f, Elastic(plateforme), 4);
			Near(new Vector3(-0.4f, 0.085f, 0), plateforme.Find("rond1").localPosition);
			// A full-screen diagonal of about 11.48 units gives about 4.25, which is clamped down
			// to 1.4.
			Stroke(0, 0, 640, 1136);
			Assert.Equal(1.4f, Elastic(plateforme), 4);
			Assert.True(ftuHint.activeSelf);

			// Once the run is finished, a new stroke leaves the scale and the last centre
			// unchanged.
			hero.transform.position = new Vector3(0, -H, 0);
			EngineHost.Frame();
			Assert.True(hero.isFinished());
			Stroke(100, 100, 200, 150);
			Assert.Equal(1.4f, Elastic(plateforme), 4);
			Near(World(320, 568), plateforme.position);
		}

		[Fact]
		public void TheScoreLabelKeepsTheHighestHeightWhileTheRunLasts()
		{
			Quatelio hero = Hero(0, 0);
			GameObject spike = Spike();
			UILabel label = Obj("Score").AddComponent<UILabel>();
			label.gameObject.AddComponent<CalculScore>().quatelio = hero.transform;
			EngineHost.Frame();
			Assert.Equal("0", label.text);

			List<string> seen = new List<string>();
			// The label shows the best height truncated: 3.7 shows 3, 7.2 shows 7, and dropping
			// back to 5 still shows 7.
			foreach (float y in new[] { 3.7f, 7.2f, 5f })
			{
				hero.transform.position = new Vector3(0, y, 0);
				EngineHost.Frame();
				seen.Add(label.text);
			}
			Assert.Equal(new[] { "3", "7", "7" }, seen);
			Assert.Equal(7, label.GetComponent<CalculScore>().getScore()); // the best height, not the current 5

			// Killed at 5, the character is lifted past 7 by then: the label stays.
			Hit(hero, spike);
			EngineHost.RunFor(1);
			Assert.True(hero.transform.position.y > 8);
			Assert.Equal("7", label.text);
		}

		[Fact]
		public void TheCameraFollowsTheCharacterUpwardOnly()
		{
			cam.transform.position = new Vector3(0, 0, -10);
			GameObject hero = Obj("Quatelio", null, 1, -1);
			cam.gameObject.AddComponent<CameraManager>().quatelio = hero.transform;
			List<float> seen = new List<float>();
			// The camera rises to 3.5 and 9 but stays put for -1 and 2. Its x stays 0 and its z
			// stays -10.
			foreach (float y in new[] { -1f, 3.5f, 2f, 9f })
			{
				hero.transform.position = new Vector3(1, y, 0);
				EngineHost.Frame();
				seen.Add(cam.transform.position.y);
			}
			Assert.Equal(new[] { 0f, 3.5f, 3.5f, 9f }, seen);
			Near(new Vector3(0, 9, -10), cam.transform.position);
		}

		// A layer: a row of six spikes 0.5 wide (at local x = i * 0.5) and the background motif (1 x 1).
		static Layer NewLayer(int initPosition, Transform hero)
		{
			GameObject root = Obj("Layer"), row = Obj("Piques", root);
			// The spikes are 0.5 units wide, so their local x values run from 0 to 2.5.
			for (int i = 0; i < 6; i++)
				WithSprite("pique", row, 50, 50).transform.localPosition = new Vector3(i * 0.5f, 0, 0);
			WithSprite("motif", Obj("Motifs", root), 100, 100).transform.parent.gameObject.AddComponent<Motifs>();
			Layer layer = root.AddComponent<Layer>();
			layer.initPosition = initPosition;
			layer.quatelio = hero;
			return layer;
		}

		static int[] Active(Layer layer)
		{
			// Returns the indices of the active spikes in row order.
			return layer.transform.Find("Piques").Cast<Transform>().Select((t, i) => t.gameObject.activeSelf ? i : -1).Where(i => i >= 0).ToArray();
		}

		// Where the active spikes sit: the first just inside the left edge (past the
		// wall), the last just inside the right edge, or the group centred.
		static string Side(Layer layer)
		{
			int[] active = Active(layer);
			// The first and last active spikes' x values are row x plus index * 0.5. The group
			// counts as middle when their midpoint is -0.08.
			float x = layer.transform.Find("Piques").localPosition.x, first = x + active[0] * 0.5f, last = x + active[^1] * 0.5f;
			if (Math.Abs(first - (-W / 2 + 0.25f + 0.32f)) < 1e-3) return "left";
			if (Math.Abs(last - (W / 2 - 0.25f - 0.32f)) < 1e-3) return "right";
			return Math.Abs((first + last) / 2 + 0.08f) < 1e-3 ? "middle" : "off " + x;
		}

		// The motif and its clones fill a grid of cells 1 x 1 centred on their parent, one each, past the view's edges.
		static void AssertTiled(Transform motifs, float viewW, float viewH)
		{
			// n grows while n + 0.5 < viewW / 2. For W that gives n = 3, and for H, m = 5, so the
			// grid is 7 x 11 cells.
			int n = 1, m = 1;
			while (n + 0.5f < viewW / 2) n++;
			while (m + 0.5f < viewH / 2) m++;
			var cells = motifs.Cast<Transform>().Select(t => (Math.Round(t.localPosition.x, 3), Math.Round(t.localPosition.y, 3))).OrderBy(c => c);
			var grid = from i in Enumerable.Range(-n, 2 * n + 1) from j in Enumerable.Range(-m, 2 * m + 1) select ((double)i, (double)j);
			Assert.Equal(grid.OrderBy(c => c), cells);
		}

		[Fact]
		public void LayersStackPlaceTheirSpikesTileTheMotifAndMoveUpWhenTheyLeaveTheView()
		{
			Transform hero = Obj("Quatelio").transform;
			Layer first = NewLayer(0, hero), second = NewLayer(1, hero);
			first.otherLayer = second.gameObject;
			second.otherLayer = first.gameObject;
			EngineHost.Frame();

			Assert.Equal(0, first.transform.position.y);
			// The second layer stacks one view plus 0.2 above the first, at 10.2.
			Assert.Equal(H + 0.2f, second.transform.position.y, 4);
			// The first layer has a single active spike, placed against the left wall.
			Assert.Equal(new[] { 3 }, Active(first));
			Assert.Equal("left", Side(first));
			Assert.Equal(3, Active(second).Length);
			Assert.DoesNotContain("off", Side(second));
			AssertTiled(first.transform.Find("Motifs"), W, H);
			AssertTiled(second.transform.Find("Motifs"), W, H);

			// With the camera at 15, the first layer moves above the second, to 2 * 10.2 = 20.4,
			// and gets a fresh set of three spikes.
			cam.transform.position = new Vector3(0, 15, -10);
			EngineHost.Frame();
			Assert.Equal(2 * (H + 0.2f), first.transform.position.y, 4);
			Assert.Equal(H + 0.2f, second.transform.position.y, 4);
			Assert.Equal(3, Active(first).Length);
			Assert.DoesNotContain("off", Side(first));
			AssertTiled(first.transform.Find("Motifs"), W, H);
		}

		[Fact]
		public void AboveHeight100ALayerGetsThreeOrFourSpikesBelowItThree()
		{
			Transform hero = Obj("Quatelio", null, 0, 50).transform;
			Layer layer = NewLayer(1, hero);
			layer.otherLayer = Obj("Other");
			// With the camera far above, the layer leaves the view each frame and is placed anew above the other.
			cam.transform.position = new Vector3(0, 1000, -10);
			EngineHost.Frame();
			HashSet<string> low = new HashSet<string>(), high = new HashSet<string>();
			for (int i = 0; i < 300; i++)
			{
				// From frame 100 the hero stands at 150, above height 100.
				if (i == 100) hero.position = new Vector3(0, 150, 0);
				EngineHost.Frame();
				// The layer is always placed 10.2 above the other layer at y 0.
				Assert.Equal(H + 0.2f, layer.transform.position.y, 4);
				int[] active = Active(layer);
				// The active spikes are always the last ones in the row.
				Assert.Equal(Enumerable.Range(6 - active.Length, active.Length), active);
				(i < 100 ? low : high).Add(active.Length + " " + Side(layer));
			}
			// Below height 100, every placement had three spikes. Across 200 frames above it,
			// counts of three and four were both seen in all three positions.
			Assert.Equal(new[] { "3 left", "3 middle", "3 right" }, low.OrderBy(s => s));
			Assert.Equal(new[] { "3 left", "3 middle", "3 right", "4 left", "4 middle", "4 right" }, high.OrderBy(s => s));
		}

		[Fact]
		public void WallsFillTheViewHeightBesideTheEdgeAndTheirColliderAndTheOuterWallAreSizedFromTheCamera()
		{
			// Walls 0.4 x 3: three of them share the height 10, each 10 / 3 high.
			BoxCollider2D box = Obj("Collider").AddComponent<BoxCollider2D>();
			box.gameObject.AddComponent<WallCollider>();
			GameObject murs = Obj("Murs");
			// A 40 x 300 pixel sprite is 0.4 x 3 units.
			WithSprite("wall", murs, 40, 300);
			Murs left = murs.AddComponent<Murs>();
			left.sens = -1;
			left.wallCollider = box.GetComponent<WallCollider>();
			Wall outer = WithSprite("outer", null, 200, 50).AddComponent<Wall>();
			outer.initPosition = -1;
			EngineHost.Frame();

			Transform[] walls = murs.transform.Cast<Transform>().ToArray();
			Assert.Equal(3, walls.Length);
			for (int i = 0; i < 3; i++)
			{
				// The wall centres are at -3.333, 0 and 3.333. The y-scale is 10/3 over the 3-unit
				// sprite plus 0.02 of overlap, about 1.131.
				Near(new Vector3(-(W / 2 - 0.2f + 0.02f), -H / 2 + (i + 0.5f) * H / 3, 0), walls[i].position);
				Assert.Equal(H / 3 / 3 + 0.02f, walls[i].localScale.y, 4);
			}
			// The collider spans the wall's 0.4 width and the full view height, centred 0.2 in
			// from the left edge.
			Assert.Equal(0.4f, box.size.x, 4);
			Assert.Equal(H, box.size.y, 4);
			Near(new Vector3(-(W / 2 - 0.2f), 0, 0), box.transform.position);

			// The outer wall's texture (2 x 0.5, turned) spans the view height, just past the left edge.
			Near(new Vector3(H / 2, 1, 1), outer.transform.localScale);
			Near(new Vector3(-(W / 2 + 0.25f), 0, 0), outer.transform.position);
		}

		[Fact]
		public void AWallLayerMovesTwoViewsUpOnceTheCameraIsAViewAboveIt()
		{
			LayerWall layer = Obj("LayerWall", null, 3, 7).AddComponent<LayerWall>();
			layer.initPosition = 1;
			EngineHost.Frame();
			// initPosition 1 places the layer at (0, H), whatever its start.
			Near(new Vector3(0, H, 0), layer.transform.position);

			// At exactly 2H the layer stays. Only once the camera is more than one view above it
			// does the layer move up by 2H, to 3H.
			cam.transform.position = new Vector3(0, 2 * H, -10);
			EngineHost.Frame();
			Near(new Vector3(0, H, 0), layer.transform.position);
			cam.transform.position = new Vector3(0, 2 * H + 0.1f, -10);
			EngineHost.Frame();
			Near(new Vector3(0, 3 * H, 0), layer.transform.position);
		}

		[Fact]
		public void TheMenuPatternTilesTheViewOrFiveViewsShrunkToOne()
		{
			GameObject view = Obj("Pattern", null, 0, 0), shrunk = Obj("SmallPattern", null, 0, 0);
			WithSprite("motif", view, 100, 100);
			WithSprite("motif", shrunk, 100, 100);
			view.AddComponent<MotifsUI>().sizeOfCamera = 5;
			shrunk.AddComponent<MotifsUI>().sizeOfCamera = 1;
			EngineHost.Frame();

			AssertTiled(view.transform, W, H);
			// A sizeOfCamera of 5 tiles one view at scale 1. A sizeOfCamera of 1 tiles five views
			// and shrinks the result to 0.2.
			Near(new Vector3(1, 1, 1), view.transform.localScale);
			AssertTiled(shrunk.transform, 5 * W, 5 * H);
			Near(new Vector3(0.2f, 0.2f, 0), shrunk.transform.localScale);
		}

		[Fact]
		public void TheHintSitsInTheViewsBottomRightCornerAndTheWarningThreeUnitsInFromTheLeft()
		{
			GameObject doigt = WithSprite("doigt", null, 120, 80), attention = Obj("attention", null, 0, 2);
			FTU ftu = Obj("FTU").AddComponent<FTU>();
			ftu.doigt = doigt.transform;
			ftu.attention = attention.transform;
			EngineHost.Frame();
			// The 1.2 x 0.8 hint sits half its size inside the bottom-right corner. The warning
			// keeps its y of 2.
			Near(new Vector3(W / 2 - 0.6f, -H / 2 + 0.4f, 0), doigt.transform.position);
			Near(new Vector3(-W / 2 + 3, 2, 0), attention.transform.position);
		}

		[Fact]
		public void TheCloseButtonHidesThePopup()
		{
			GameObject popup = Obj("Popup"), button = Obj("BtnClose", popup);
			EnleverGameObject enlever = button.AddComponent<EnleverGameObject>();
			enlever.popup = popup;
			// The click reaches EnleverGameObject through an EventDelegate that names its method.
			button.AddComponent<UIButton>().onClick.Add(new EventDelegate { target = enlever, methodName = "onClick" });
			EngineHost.Frame();
			button.SendMessage("OnClick");
			// The popup is deactivated but not destroyed, so Unity's bool test on it is still
			// true.
			Assert.False(popup.activeSelf);
			Assert.True(popup);
		}
	}
}
