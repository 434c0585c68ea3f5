/*
 * Drives the game through Engine the way example's input lines do, then compares the printed
 * screen: rows top first, '.' for empty, a ball's initial, '*' or lower case for a lit cell, then
 * the active texts and the sound count. Each test reloads first, since Scene keeps its objects and
 * routines in static lists. Engine.play steps routines until none runs, so the screen is read once
 * all routines have finished.
 */
using UnityEngine;
using Xunit;

// The stand-in has one scene, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// The five upper rows of an empty 6 by 6 board; each test appends the bottom row itself.
	/// </summary>
	private const string FIVE_EMPTY_ROWS = "......\n......\n......\n......\n......\n";

	/// <summary>
	/// Loads the scene and clicks the bottom cell of each column given, a line each.
	/// </summary>
	private static string moves(string columns)
	{
		Engine.load();
		foreach (char col in columns)
		{
			// Row 0 works for any column, since the drop test shows a ball falling to the lowest
			// empty cell whatever row is clicked.
			Engine.play("OnMouseUp " + col + " 0");
		}
		return Engine.show();
	}

	[Fact]
	public void startShowsAnEmptyBoardAndWhitesTurn()
	{
		Assert.Equal(FIVE_EMPTY_ROWS + "......\nWhite's turn\nsounds: 0\n", moves(""));
	}

	[Fact]
	public void dropFallsToTheLowestEmptyCellThenSoundsAndPassesTheTurn()
	{
		Engine.load();
		Engine.at<Frame>(2, 4).SendMessage("OnMouseUp");
		// Before any fixed update, the new ball sits in the top row of the clicked column.
		Assert.Equal("..W...\n" + FIVE_EMPTY_ROWS + "White's turn\nsounds: 0\n", Engine.show());
		Scene.FixedUpdate();
		Assert.Equal(FIVE_EMPTY_ROWS + "......\nWhite's turn\nsounds: 0\n", Engine.show());
		while (Scene.FixedUpdate())
		{
		}
		Assert.Equal(FIVE_EMPTY_ROWS + "..W...\nBlack's turn\nsounds: 1\n", Engine.show());

		Engine.play("OnMouseUp 2 5");
		Assert.Equal("......\n......\n......\n......\n..B...\n..W...\nWhite's turn\nsounds: 2\n", Engine.show());
	}

	[Fact]
	public void aFullColumnAndClicksDuringAFallChangeNothing()
	{
		string full = moves("000000");
		Engine.play("OnMouseUp 0 3");
		Assert.Equal(full, Engine.show());

		// These come in one frame, so only the first click drops a ball; the second click and the
		// arrow change nothing, and six drops plus one give 7 sounds.
		Engine.play("OnMouseUp 1 0;OnMouseUp 2 0;arrow");
		Assert.Equal("B.....\nW.....\nB.....\nW.....\nB.....\nWW....\nBlack's turn\nsounds: 7\n", Engine.show());
	}

	[Theory]
	[InlineData("0011223", "White wins")]
	[InlineData("01010121", "Black wins")]
	[InlineData("01122323353", "White wins")]
	[InlineData("054433232202", "Black wins")]
	public void fourAcrossUpOrOnADiagonalWinsAndEndsTheGame(string columns, string text)
	{
		string screen = moves(columns);
		// Each move plays one sound, so the count equals the number of columns given.
		Assert.EndsWith("\n" + text + "\nsounds: " + columns.Length + "\n", screen);
		Engine.play("OnMouseUp 5 0");
		Assert.Equal(screen, Engine.show());
	}

	[Fact]
	public void aFullBoardWithNoLineIsADraw()
	{
		Assert.EndsWith("WWWBWW\nDraw\nsounds: 36\n", moves("000000111111222222433333344444555555"));
	}

	[Fact]
	public void hoverLightsOnlyThatCellAndLeavingRestoresIt()
	{
		string screen = moves("3");
		Engine.play("OnMouseEnter 4 4");
		Assert.Equal("......\n....*.\n......\n......\n......\n...W..\nBlack's turn\nsounds: 1\n", Engine.show());
		Engine.play("OnMouseExit 4 4;OnMouseEnter 3 0");
		Assert.Equal(FIVE_EMPTY_ROWS + "...w..\nBlack's turn\nsounds: 1\n", Engine.show());
		Engine.play("OnMouseExit 3 0");
		Assert.Equal(screen, Engine.show());
	}

	[Fact]
	public void theArrowRestartsTheGameAfterAWin()
	{
		moves("0011223");
		Engine.play("arrow");
		// The restart keeps the sound count.
		Assert.Equal(FIVE_EMPTY_ROWS + "......\nWhite's turn\nsounds: 7\n", Engine.show());
		Engine.play("OnMouseUp 0 0");
		Assert.Equal(FIVE_EMPTY_ROWS + "W.....\nBlack's turn\nsounds: 8\n", Engine.show());
	}
}
