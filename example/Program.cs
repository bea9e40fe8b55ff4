// The host: plays Unity's part for the game's scripts. It loads the first scene of the list, runs the frame loop and
// reads typed commands from standard input until it ends; each input command lasts one frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main ()
	{
		// Scenes.Setup has to run first. It fills Engine.Scenes, so index 0 is "01 Start", and it
		// sets the builder that Engine.Load uses to make that scene's objects.
		Scenes.Setup ();
		Engine.Load (Engine.Scenes [0]);
		// This runs the start scene's first frame. If that frame loads another scene, as
		// SoomlaStart does when it switches to the menu or the tutorial, Frame also runs the new
		// scene's first frame.
		Frame (Engine.Step);
		Show ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// The count of 3 keeps any text after the second word in one piece. For example,
			// "press Card1 ButtonLotteryClick.Go some text" gives words[2] =
			// "ButtonLotteryClick.Go some text", which Press splits again. Blank lines and lines
			// that start with "#" are skipped without being echoed.
			string[] words = line.Trim ().Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words [0].StartsWith ("#")) {
				continue;
			}
			Console.WriteLine ("> " + line.Trim ());
			try {
				// rest is the trimmed line minus the command word, so "load world1_0" passes
				// "world1_0" and "wait 1.5" passes "1.5".
				Run (words, line.Trim ().Substring (words [0].Length).Trim ());
			} catch (Exception e) {
				// Any failure, such as an unparsable number, an unknown object or a missing third
				// word for press, is printed after "? " and the loop reads on.
				Console.WriteLine ("? " + e.Message);
			}
		}
	}

	static void Run (string[] words, string rest)
	{
		switch (words [0]) {
		case "load":
			Engine.Load (rest);
			Frame (Engine.Step);
			break;
		case "wait":
			// The invariant culture makes "0.5" parse with a dot whatever the machine's locale is.
			Engine.Run (float.Parse (rest, CultureInfo.InvariantCulture));
			break;
		case "swipe":
			EasyTouch.Swipe (float.Parse (rest, CultureInfo.InvariantCulture));
			Frame (Engine.Step);
			break;
		case "tap":
			EasyTouch.Tap ();
			Frame (Engine.Step);
			break;
		case "key":
			// Only the command word counts here, so every "key" line presses Escape, whatever
			// follows it.
			Frame (() => Engine.Press (KeyCode.Escape));
			break;
		case "press":
			Press (Find (words [1]), words [2]);
			Frame (Engine.Step);
			break;
		case "toggle":
			foreach (Toggle toggle in UnityEngine.Object.FindObjectsOfType<Toggle> ()) {
				// Every toggle found is set, so only the one whose name equals rest ends up on. A
				// name that matches none turns them all off.
				toggle.isOn = toggle.name == rest;
			}
			Frame (Engine.Step);
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("? commands: load <scene>, wait <seconds>, swipe <degrees>, tap, key escape, " +
				"press <object> <Component>.<Method> [text], toggle <object>, show");
			break;
		}
	}

	/// <summary>Runs the frame of an input; when it loads a scene, also that scene's first frame.</summary>
	static void Frame (Action frame)
	{
		// Engine.loads grows with each scene load. Comparing it before and after the frame tells
		// whether the input loaded a scene whose first frame still has to run.
		int loads = Engine.loads;
		frame ();
		if (Engine.loads != loads) {
			Engine.Step ();
		}
	}

	static GameObject Find (string name)
	{
		// The name must match exactly. If several objects share the name, the first one returned
		// is used.
		Transform found = UnityEngine.Object.FindObjectsOfType<Transform> ().FirstOrDefault (t => t.name == name);
		if (found == null) {
			throw new ArgumentException ("no active object " + name);
		}
		return found.gameObject;
	}

	/// <summary>What a UI button does: calls the public method of the object's component, with the text if given.</summary>
	static void Press (GameObject target, string call)
	{
		string[] parts = call.Split (' ', 2);
		string[] names = parts [0].Split ('.');
		// The component type is looked up by its plain name in the game scripts' assembly, then in
		// the assembly that holds GEAnim. An unknown name leaves type null, and the check below
		// reports it.
		Type type = typeof(GameManagerClassic).Assembly.GetType (names [0]) ?? typeof(GEAnim).Assembly.GetType (names [0]);
		Component component = type == null ? null : target.GetComponent (type);
		if (component == null) {
			throw new ArgumentException (target.name + " has no " + names [0]);
		}
		// With text, the method gets that one string argument; without it, the method must take no
		// parameters. GetMethod matches by name only, so an overloaded name makes reflection
		// throw, and Main reports it.
		type.GetMethod (names [1]).Invoke (component, parts.Length > 1 ? new object[] { parts [1] } : null);
	}

	static string Cell (Transform t)
	{
		// This rounds the world x and z to a grid cell; (3.4, 0, -1.6) prints "(3,-2)". Math.Round
		// rounds halves to even, so 2.5 gives 2.
		return "(" + Math.Round (t.position.x) + "," + Math.Round (t.position.z) + ")";
	}

	/// <summary>The screen as text.</summary>
	static void Show ()
	{
		var objects = UnityEngine.Object.FindObjectsOfType<Transform> ();
		Console.WriteLine ("scene: " + Application.loadedLevelName + ", " + Time.timeSinceLevelLoad.ToString ("0.00", CultureInfo.InvariantCulture) + " s");
		// Only objects named "...Panel" or "...Button" are listed. Those with a GEAnim count only
		// while it was last moved in.
		var shown = objects.Where (t => (t.name.EndsWith ("Panel") || t.name.EndsWith ("Button")) && (t.GetComponent<GEAnim> () == null || t.GetComponent<GEAnim> ().movedIn));
		Console.WriteLine ("  shown: " + string.Join (", ", shown.Select (t => t.name)));
		var rows = UnityEngine.Object.FindObjectsOfType<ScoreEntryController> ();
		// Texts inside score rows are left out here; they print below as the scores line instead.
		var texts = UnityEngine.Object.FindObjectsOfType<Text> ().Where (t => t.GetComponentInParent<ScoreEntryController> () == null);
		Console.WriteLine ("  texts: " + string.Join (", ", texts.Select (t => t.name + " \"" + t.text.Replace ("\n", " ") + "\"")));
		if (rows.Length > 0) {
			Console.WriteLine ("  scores: " + string.Join (", ", rows.Select (r => r.textName.text + " " + r.textScore.text)));
		}
		SnakeHead head = UnityEngine.Object.FindObjectOfType<SnakeHead> ();
		if (head != null) {
			string snake = "";
			// This walks the chain from the head through nextBit until it reaches null, printing
			// each bit's grid cell.
			for (SnakeBit bit = head; bit != null; bit = bit.nextBit) {
				snake += "(" + bit.x + "," + bit.y + ") ";
			}
			Console.WriteLine ("  snake: " + snake + "heading " + head.currentDirection);
			// Food is any SnakeBit flagged food that is not the head.
			var food = UnityEngine.Object.FindObjectsOfType<SnakeBit> ().Where (b => b.food && !b.head);
			Console.WriteLine ("  food: " + string.Join (" ", food.Select (b => "(" + b.x + "," + b.y + ")")));
			// Coins whose BoxCollider is disabled are left out.
			var coins = UnityEngine.Object.FindObjectsOfType<Coin> ().Where (c => c.GetComponent<BoxCollider> ().enabled);
			Console.WriteLine ("  coins: " + string.Join (" ", coins.Select (c => Cell (c.transform))));
		}
		try {
			// Until the store knows "currency_coin", this query throws
			// VirtualItemNotFoundException, and the balance line is simply not printed.
			Console.WriteLine ("  coin balance: " + Soomla.Store.StoreInventory.GetItemBalance ("currency_coin"));
		} catch (Soomla.Store.VirtualItemNotFoundException) {
		}
	}
}
