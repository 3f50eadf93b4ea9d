// The host's commands (README): each takes one input line and returns what it shows.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>Runs one command line; returns its output (may be empty).</summary>
	public static string Run(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return "";
		switch (words[0])
		{
			case "tap": return Tap(words[1], words.Skip(2).ToArray());
			case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return "";
			case "open": Scene.Path(words[1]).SetActive(true); Engine.Step(); return "";
			case "show": return Show();
			case "drag": return Drag(words);
			case "board": return Board();
			case "pause": Engine.SendToAll("OnApplicationPause", true); return "";
			case "resume": Engine.SendToAll("OnApplicationPause", false); return "";
			case "quit": Engine.SendToAll("OnApplicationQuit", null); return "";
			case "net": Application.internetReachability = Net(words[1]); return "";
			default: return "unknown command: " + words[0];
		}
	}

	/// <summary>
	/// Runs frames for that much game time, no faster than real time: the game's turn clock, the
	/// CPU's thinking limit and the pause check read the system clock.
	/// </summary>
	public static void Wait(float seconds)
	{
		var clock = Stopwatch.StartNew();
		float start = Time.time;
		while (Time.time - start < seconds - 0.001f)
		{
			Engine.Step();
			double ahead = Time.time - start - clock.Elapsed.TotalSeconds;
			if (ahead > 0) Thread.Sleep((int)(ahead * 1000));
		}
	}

	static NetworkReachability Net(string word)
	{
		switch (word)
		{
			case "none": return NetworkReachability.NotReachable;
			case "wifi": return NetworkReachability.ReachableViaLocalAreaNetwork;
			case "carrier": return NetworkReachability.ReachableViaCarrierDataNetwork;
			default: throw new ArgumentException("net none|wifi|carrier");
		}
	}

	/// <summary>Presses the button that calls Type.Method on the active component of that type.</summary>
	/// "Type[N].Method" presses the button of the N-th active one (from 0).
	static string Tap(string typeDotMethod, string[] args)
	{
		var parts = typeDotMethod.Split('.');
		int n = 0, at = parts[0].IndexOf('[');
		if (at > 0)
		{
			n = int.Parse(parts[0].Substring(at + 1).TrimEnd(']'));
			parts[0] = parts[0].Substring(0, at);
		}
		var target = Scene.AllComponents().Where(c => c.GetType().Name == parts[0] && c.gameObject.activeInHierarchy).Skip(n).FirstOrDefault()
			?? Scene.AllComponents().FirstOrDefault(c => c.GetType().Name == parts[0]);
		if (target == null) return "no " + parts[0];
		// Purchased coins come only from the store's answer.
		if (target is CoinManager && parts[1] == "AddChargeCoin") return "no button adds purchased coins: buy them in the store";
		var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
			.FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length);
		if (method == null) return "no " + typeDotMethod + " with " + args.Length + " arguments";
		var values = method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
		object result = null;
		try
		{
			result = method.Invoke(target, values);
		}
		catch (TargetInvocationException e)
		{
			// As the engine does for a button: the exception is logged and the run goes on.
			UnityEngine.Debug.LogError(e.InnerException);
		}
		Engine.Step();
		return result == null ? "" : result.ToString();
	}

	static object Parse(string word, Type type)
	{
		if (type.IsEnum) return Enum.Parse(type, word);
		return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Drags player 1's hand box N (or the skill) onto board cell (X, Y) as the EventSystem does: the
	/// icon floats three cells above the pointer, so the pointer goes three cells below the cell.
	/// </summary>
	static string Drag(string[] words)
	{
		bool isSkill = words[1] == "skill";
		int at = isSkill ? 2 : 3;
		int x = int.Parse(words[at]), y = int.Parse(words[at + 1]);
		var player = GameManager.Instance().Player1;
		DragAndDropItem item = null;
		if (isSkill)
		{
			item = player.GetSkillBox().GetComponentInChildren<DragAndDropItem>();
		}
		else
		{
			int n = int.Parse(words[2]);
			if (n >= 0 && n < player.BlockBoxes().Count && player.BlockBoxes()[n].currentBlock != null)
			{
				item = player.BlockBoxes()[n].currentBlock.GetComponentInChildren<DragAndDropItem>();
			}
		}
		if (item == null) return "nothing to drag";
		if (!item.enabled) return "cannot drag now";
		var data = new UnityEngine.EventSystems.PointerEventData();
		item.OnBeginDrag(data);
		Input.mousePosition = BoardManager.Instance().GetCell(x, y).transform.position + (-3f * DDCellManager.Instance().cellSize) * Vector3.up;
		item.OnDrag(data);
		item.OnEndDrag(data);
		Engine.Step();
		return "";
	}

	/// <summary>The board, top row first: '.' empty, 'B'/'W' black/white, 'b'/'w' with a flag.</summary>
	static string Board()
	{
		if (GameObject.FindGameObjectWithTag("Board") == null) return "no board";
		var sb = new StringBuilder();
		for (int y = 16; y >= 1; y--)
		{
			for (int x = 1; x <= 16; x++)
			{
				var info = BoardManager.Instance().GetCellInfo(x, y);
				char c = info.state == Cell.State.Black ? 'B' : info.state == Cell.State.White ? 'W' : '.';
				sb.Append(info.isBan ? char.ToLower(c) : c);
			}
			sb.AppendLine();
		}
		return sb.ToString().TrimEnd();
	}

	/// <summary>Each active Text with its path.</summary>
	static string Show()
	{
		var sb = new StringBuilder();
		foreach (var text in Scene.AllComponents().OfType<Text>().Where(t => t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text)))
		{
			sb.AppendLine(Scene.PathOf(text.transform) + ": " + text.text.Replace("\n", " / "));
		}
		return sb.ToString().TrimEnd();
	}
}
