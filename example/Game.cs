// The host's part: builds the scene, plays it from typed commands, prints what is seen.
using System;
using System.Globalization;
using System.Linq;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using static HorrorEventTrigger;
using static TransformObject;

public static class Game
{
	public static GameObject player;
	public static Text prompt;
	public static HorrorEventTrigger zone;

	/// <summary>
	/// Each new GameObject adds itself to Engine.objects in its constructor, so everything made
	/// here is stepped and printed by Do.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// Each door gets a unit box collider at height 1 so rays can hit it; from x 2, the drawer's
	/// vector (-0.5, 0, 0) leaves it at x 1.5 in the tests.
	/// </summary>
	static void Door(string name, float x, float z, Transformation transformation, Vector3 transVector)
	{
		var door = Make(name, x, 1, z);
		door.AddComponent<Collider>();
		var t = door.AddComponent<TransformObject>();
		t.transformation = transformation;
		t.transVector = transVector;
	}

	static HorrorEvent Event(HorrorEffect effect, GameObject target, float x = 0, float y = 0, float z = 0) =>
		new() { horrorEffect = effect, target = target, vector = new Vector3(x, y, z) };

	// The player at the origin faces +z: the door ahead, the drawer to the right, the item to the left, the zone further ahead.
	public static void Build()
	{
		// Clears the objects and coroutines of an earlier scene, since the tests call Build once
		// per test.
		Engine.Reset();
		player = Make("Player", 0, 1, 0);
		player.tag = "Player";
		// The player's box is what the zone's trigger checks for overlap.
		player.AddComponent<Collider>();
		// The only Camera component made here, so Camera.main, and with it the zone's visibility,
		// follows the player's view.
		player.AddComponent<Camera>();
		// Disabled at the start; the tests find blur on only while an item is being inspected.
		player.AddComponent<BlurOptimized>().enabled = false;
		player.AddComponent<FirstPersonController>();
		player.AddComponent<RaycastingScript>();
		// This point has no Camera component; the tests find the inspected item at (0, -50, 1).
		player.AddComponent<InspectionSystem>().inspectionCamera = Make("InspectionCamera", 0, -50, 0).transform;
		var canvas = Make("Canvas", 0, 0, 0);
		canvas.AddComponent<UIManager>();
		prompt = Make("Prompt", 0, 0, 0).AddComponent<Text>();
		// Parenting adds the prompt to the canvas's child list, which Transform.FindChild searches
		// by name.
		prompt.transform.SetParent(canvas.transform);
		Door("Door", 0, 2, Transformation.Rotation, new Vector3(0, -90, 0));
		Door("Drawer", 2, 0, Transformation.Movement, new Vector3(-0.5f, 0, 0));
		var item = Make("Item", -2, 1, 0);
		item.transform.eulerAngles = new Vector3(0, 30, 0);
		item.AddComponent<Collider>();
		item.AddComponent<Inspectable>().message = "E to Inspect";
		var ghost = Make("Ghost", 0, 1, 20);
		ghost.SetActive(false);
		var painting = Make("Painting", -3, 2, 6);
		// Yaw 90 turns the painting's local +z to world +x, so its Translate event of (0, 0, 1)
		// takes it from x -3 to -2.
		painting.transform.eulerAngles = new Vector3(0, 90, 0);
		var chair = Make("Chair", 3, 0.5f, 6);
		// AddForce of -50 on z adds -50 × 0.02 = -1 to the velocity, so the chair drifts from z 6
		// to 5 over about a second.
		chair.AddComponent<Rigidbody>();
		var area = Make("Zone", 0, 1, 8);
		var trigger = area.AddComponent<Collider>();
		trigger.isTrigger = true;
		// The box spans x -2..2, y 0..2 and z 7..9; after "walk 0 7" the player's unit box reaches
		// z 7.5 and overlaps it by 0.5.
		trigger.size = new Vector3(4, 2, 2);
		// Its isVisible is true while the zone's centre lies within 30 degrees of the camera's
		// forward.
		area.AddComponent<MeshRenderer>();
		zone = area.AddComponent<HorrorEventTrigger>();
		zone.delay = 1;
		zone.horrorEvents.horrorEvents = new() {
			Event(HorrorEffect.Show, ghost), Event(HorrorEffect.Move, ghost, 0, 1, 4), Event(HorrorEffect.Translate, painting, 0, 0, 1),
			Event(HorrorEffect.AddForce, chair, 0, 0, -50), Event(HorrorEffect.Hide, Make("Candle", 1, 1, 9)) };
	}

	public static void Do(string line)
	{
		// Empty entries are dropped, so extra spaces do no harm and a blank line gives no words
		// and falls to default.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Every word after the first must parse as an invariant-culture float; one that does not
		// becomes NaN, which sends the line to default.
		var n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
		var controller = player.GetComponent<FirstPersonController>();
		int frames = 1;
		// The case key is the command plus its argument count: "walk 0 7" becomes "walk2", while
		// "walk 7" becomes "walk1" and matches nothing.
		switch (words.Length == 0 || n.Any(float.IsNaN) ? "" : words[0] + n.Length)
		{
			// Keys and axes last one frame, since Engine.Step clears them after that frame's
			// Update.
			case "e0": Input.keys.Add(KeyCode.E); break;
			case "esc0": Input.keys.Add(KeyCode.Escape); break;
			case "mouse2": Input.axes["Mouse X"] = n[0]; Input.axes["Mouse Y"] = n[1]; break;
			// Turning and walking do nothing while the controller is disabled, as during
			// inspection; walk moves in the player's own frame, x right and z forward.
			case "turn1": if (controller.enabled) player.transform.eulerAngles += new Vector3(0, n[0], 0); break;
			case "walk2": if (controller.enabled) player.transform.Translate(new Vector3(n[0], 0, n[1])); break;
			// Seconds become whole frames of Time.fixedDeltaTime, at least one: 1 gives 50, 0.5
			// gives 25 and 0 gives 1.
			case "wait1": frames = Math.Max(1, (int)Math.Round(n[0] / Time.fixedDeltaTime)); break;
			case "inspector0": case "inspector2":
				// Draws the zone's events as the inspector does, clicking at X,Y if given.
				var events = new SerializedProperty("horrorEvents", () => zone.horrorEvents);
				var label = new GUIContent("Horror Events");
				var drawer = new HorrorEventsDrawer();
				// With no coordinates, click is null and no button reports a press.
				GUI.click = n.Length == 2 ? new System.Numerics.Vector2(n[0], n[1]) : null;
				// The drawer sizes its own rect: 155 for four events and 178 for five in the
				// tests.
				drawer.OnGUI(new Rect(0, 0, 400, drawer.GetPropertyHeight(events, label)), events, label);
				break;
			// Both values must also parse as int, so "save 1.5 2" passes the float check but falls
			// to default.
			case "save2" when int.TryParse(words[1], out var highScore) && int.TryParse(words[2], out var currency):
				SaveLoad.highScore = highScore;
				SaveLoad.currency = currency;
				SaveLoad.SaveData();
				break;
			case "load0":
				SaveLoad.LoadData();
				Console.WriteLine($"high score {SaveLoad.highScore}, currency {SaveLoad.currency}");
				break;
			// Returning here skips the frame step and the printout, so a bad line changes nothing.
			default: Console.WriteLine($"unknown or malformed command: {line}"); return;
		}
		// Every accepted command, including save, load and inspector, advances at least one frame
		// before printing.
		for (int i = 0; i < frames; i++) Engine.Step(Time.fixedDeltaTime);
		Console.WriteLine($"prompt \"{prompt.text}\", inspecting {InspectionSystem.instance.inspecting}, " +
			$"controller {controller.enabled}, blur {player.GetComponent<BlurOptimized>().enabled}");
		foreach (var o in Engine.objects)
			Console.WriteLine($"  {o.name} at {o.transform.position} rotation {o.transform.eulerAngles}{(o.activeSelf ? "" : " inactive")}");
	}

	static void Main()
	{
		Build();
		// One frame first runs each Awake and Update, so the prompt is set before the first typed
		// line.
		Do("wait 0");
		for (string line; (line = Console.ReadLine()) != null;) Do(line);
	}
}
