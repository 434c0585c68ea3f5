/*
 * Runs a drop-four game on a grid of Frame cells, with white and black taking turns. Start builds
 * the grid once and then initGame resets it. A cell click reaches makeBall, which claims the
 * lowest empty cell in that column and starts a Ball falling to it. When the ball lands,
 * animateEnd counts the move, checks for four in a row of the mover's color, and then either ends
 * the game or passes the turn.
 */
using UnityEngine;
using System.Collections;

public class GameControl : MonoBehaviour {
	public Transform m_frameStart;
	public GameObject m_frame;
	public GameObject m_black;
	public GameObject m_white;
	public GameObject m_textWhiteWin;
	public GameObject m_textBlackWin;
	public GameObject m_textWhiteTurn;
	public GameObject m_textBlackTurn;
	public GameObject m_textDraw;
	public int m_col = 6;
	public int m_row = 6;
	/// <summary>
	/// This is the color of the player to move. findEmpty, check and win all read it, so it flips
	/// only after the win check.
	/// </summary>
	private Frame.Fill_Type m_type = Frame.Fill_Type.FILL_WHITE;
	private ArrayList m_balls = new ArrayList();
	private Vector3 m_frameSize;
	private bool m_isAnimate;
	private Frame[,] m_arrFrame;
	private bool m_gameOver;
	/// <summary>
	/// This counts the empty cells left. If it reaches zero without a win, the game is a draw, for
	/// example after 36 landings on a 6 by 6 grid.
	/// </summary>
	private int m_left;

	// Use this for initialization
	void Start () {
		makeFrame();
		initGame();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void initGame()
	{
		if (m_isAnimate) return;

		m_type = Frame.Fill_Type.FILL_WHITE;
		m_left = m_col * m_row;
		m_isAnimate = false;
		m_gameOver = false;

		foreach (GameObject ball in m_balls)
		{
			Destroy(ball);
		}
		m_balls.Clear();

		for (int col = 0; col < m_col; ++col)
		{
			for (int row = 0; row < m_row; ++row)
			{
				Frame frame = m_arrFrame[col, row];
				frame.fill(Frame.Fill_Type.FILL_NONE);
			}
		}

		m_textWhiteTurn.SetActive(true);
		m_textWhiteWin.SetActive(false);
		m_textBlackWin.SetActive(false);
		m_textBlackTurn.SetActive(false);
		m_textDraw.SetActive(false);
	}

	private void makeFrame()
	{
		m_arrFrame = new Frame[m_col, m_row];

		for (int col = 0; col < m_col; ++col)
		{
			for (int row = 0; row < m_row; ++row)
			{
				GameObject temp = Instantiate(m_frame); 
				m_frameSize = temp.GetComponent<Collider>().bounds.size;
				temp.transform.position = new Vector3(
					m_frameStart.position.x + col * m_frameSize.x,
					m_frameStart.position.y + row * m_frameSize.y,
					-3.0f);
				
				Frame frame = temp.GetComponent<Frame>();
				// Every cell gets m_row-1 as its spawn row, so each drop starts at the height of
				// the top cell.
				frame.setData(this, col, row, (m_row-1));
				m_arrFrame[col, row] = frame;
			}
		}
	}

	public void makeBall(int x, int y)
	{
		if (m_isAnimate) return;
		if (m_gameOver) return;

		// findEmpty has already marked the cell with the mover's color before the ball falls.
		Vector3 emptyPos = findEmpty(x);
		// This sentinel means the column is full, so the click is ignored and the turn stays with
		// the same player.
		if (emptyPos == new Vector3(-9999.0f, -9999.0f, -9999.0f))
		{
			return;
		}

		GameObject temp;
		if (m_type == Frame.Fill_Type.FILL_BLACK)
		{
			temp = Instantiate(m_black);
		}
		else
		{
			temp = Instantiate(m_white);
		}
		temp.transform.position = new Vector3(
			m_frameStart.position.x + x * m_frameSize.x,
			m_frameStart.position.y + y * m_frameSize.y,
			0.0f);

		emptyPos.z = 0.0f;
		temp.GetComponent<Ball>().fallDown( this, emptyPos);
		// This blocks further drops and restarts until Ball calls animateEnd.
		m_isAnimate = true;
		m_balls.Add(temp);
	}

	private Vector3 findEmpty(int pos)
	{
		// Rows are scanned from 0 upward, so the lowest empty cell is claimed. For example, with
		// rows 0 and 1 filled, row 2 is taken.
		for (int row = 0; row < m_row; ++row)
		{
			Frame frame = m_arrFrame[pos, row];
			if (frame.getFill() == Frame.Fill_Type.FILL_NONE)
			{
				frame.fill(m_type);
				return frame.transform.position;
			}
		}

		return new Vector3(-9999.0f, -9999.0f, -9999.0f);
	}

	private void checkFinish()
	{
		// Every cell is tried as the start of a line, not only the cell that just landed. The
		// first win found stops the scan.
		for (int col = 0; col < m_col; ++col)
		{
			for (int row = 0; row < m_row; ++row)
			{
				if (checkPoint(col, row))
					return;
			}
		}

		if (m_left <= 0)
		{
			draw();
		}
	}

	private bool checkPoint(int x, int y)
	{
		if (true == check(x, y, -1, 0))
		{
			win();
			return true;
		}
		if (true == check(x, y, 1, 0))
		{
			win();
			return true;
		}
		if (true == check(x, y, 0, 1))
		{
			win();
			return true;
		}
		if (true == check(x, y, 0, -1))
		{
			win();
			return true;
		}
		if (true == check(x, y, -1, -1))
		{
			win();
			return true;
		}
		if (true == check(x, y, -1, 1))
		{
			win();
			return true;
		}
		if (true == check(x, y, 1, 1))
		{
			win();
			return true;
		}
		if (true == check(x, y, 1, -1))
		{
			win();
			return true;
		}
		return false;
	}

	private bool check(int x, int y, int offX, int offY)
	{
		int cnt = 0;
		// The loop walks from (x,y) in steps of (offX,offY), counting consecutive cells of the
		// current color until it hits an edge or a different fill. For example, white at columns 0
		// to 3 of one row gives cnt 4 from column 0 with offset (1,0).
		while (true)
		{
			if (x < 0 || m_col <= x) break;
			if (y < 0 || m_row <= y) break;

			Frame frame = m_arrFrame[x, y];

			if (m_type == frame.getFill())
			{
				cnt++;
			}
			else
				break;

			x += offX;
			y += offY;
		}

		if (4 <= cnt)
			return true;
		return false;
	}

	private void win()
	{
		Debug.Log(m_type + " win");
		m_gameOver = true;
		m_textWhiteTurn.SetActive(false);
		m_textBlackTurn.SetActive(false);
		if (m_type == Frame.Fill_Type.FILL_BLACK)
			m_textBlackWin.SetActive(true);
		else
			m_textWhiteWin.SetActive(true);
	}

	private void draw()
	{
		Debug.Log("draw");
		m_gameOver = true;
		m_textWhiteTurn.SetActive(false);
		m_textBlackTurn.SetActive(false);
		m_textDraw.SetActive(true);
	}

	public void animateEnd()
	{
		// The win check runs before the color flips, so it tests the player who just moved.
		m_left--;
		checkFinish();

		if (!m_gameOver)
		{
			if (m_type == Frame.Fill_Type.FILL_BLACK)
			{
				m_type = Frame.Fill_Type.FILL_WHITE;
				m_textBlackTurn.SetActive(false);
				m_textWhiteTurn.SetActive(true);
			}
			else
			{
				m_type = Frame.Fill_Type.FILL_BLACK;
				m_textBlackTurn.SetActive(true);
				m_textWhiteTurn.SetActive(false);
			}
		}
		m_isAnimate = false;
	}
}
