// Does the engine's part for the scripts in src/: lays out their scene, sends them the mouse
// events read from standard input and prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;

public class Engine {
	private static GameObject[] m_texts;
	private static GameObject m_arrow;

	public static void Main()
	{
		load();
		Console.Write(show());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			play(line);
			Console.Write(show());
		}
	}

	public static void load()
	{
		Scene.Load();
		GameObject frame = new GameObject("Frame");
		frame.AddComponent<Frame>();
		frame.AddComponent<Collider>().bounds.size = new Vector3(1.0f, 1.0f, 1.0f);
		frame.AddComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f);

		m_texts = new string[] { "White's turn", "Black's turn", "White wins", "Black wins", "Draw" }
			.Select(text => new GameObject(text)).ToArray();
		GameObject game = new GameObject("Game");
		GameControl gameControl = game.AddComponent<GameControl>();
		gameControl.m_frameStart = new Transform();
		gameControl.m_frame = frame;
		gameControl.m_white = ball("White");
		gameControl.m_black = ball("Black");
		gameControl.m_textWhiteTurn = m_texts[0];
		gameControl.m_textBlackTurn = m_texts[1];
		gameControl.m_textWhiteWin = m_texts[2];
		gameControl.m_textBlackWin = m_texts[3];
		gameControl.m_textDraw = m_texts[4];

		m_arrow = new GameObject("Arrow");
		m_arrow.AddComponent<Arrow>().m_gameControl = gameControl;
		game.SendMessage("Start");
	}

	private static GameObject ball(string name)
	{
		GameObject ball = new GameObject(name);
		ball.AddComponent<Ball>();
		ball.AddComponent<AudioSource>();
		return ball;
	}

	/// <summary>
	/// Sends the line's events, split by ';', in one frame, then runs fixed updates until no
	/// routine is running.
	/// </summary>
	public static void play(string line)
	{
		foreach (string mouseEvent in line.Split(';'))
		{
			string[] words = mouseEvent.Trim().Split(' ');
			if (words[0] == "arrow")
				m_arrow.SendMessage("OnMouseUp");
			else
				at<Frame>(int.Parse(words[1]), int.Parse(words[2])).SendMessage(words[0]);
		}
		while (Scene.FixedUpdate())
		{
		}
	}

	/// <summary>
	/// The live object with that component at column x and row y; the frame starts at the origin
	/// and each cell is 1 by 1.
	/// </summary>
	public static GameObject at<T>(int x, int y) where T : Component
	{
		return Scene.s_objects.FirstOrDefault(obj => obj.GetComponent<T>() != null
			&& obj.transform.position.x == x && obj.transform.position.y == y);
	}

	/// <summary>
	/// The board, top row first, then the active texts and the sounds played so far.
	/// </summary>
	public static string show()
	{
		string screen = "";
		for (int row = 5; row >= 0; --row)
		{
			for (int col = 0; col < 6; ++col)
			{
				GameObject ball = at<Ball>(col, row);
				char cell = ball == null ? '.' : ball.name[0];
				if (at<Frame>(col, row).GetComponent<Renderer>().material.color.Equals(Color.red))
					cell = ball == null ? '*' : char.ToLower(cell);
				screen += cell;
			}
			screen += "\n";
		}
		foreach (GameObject text in m_texts.Where(text => text.activeSelf))
		{
			screen += text.name + "\n";
		}
		return screen + "sounds: " + Scene.s_sounds + "\n";
	}
}
