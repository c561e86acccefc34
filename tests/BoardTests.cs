/*
 * Drives full rounds of the matching board through GameTest's text player. Each test starts the
 * Menus scene, clicks through to a fresh board and parses it into Piece records. It then drags
 * between pieces and compares the printed labels with the counts from GameTest.Good. ShapeRules,
 * FillRules and ColorRules prefs saved before StartGame change how that board is scored, because
 * Start reloads prefs from the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The board of issue 3, played with the mouse, and the rules that ScoreManager scores it by.
/// </summary>
public class BoardTests : GameTest
{
    private List<Piece> StartGame()
    {
        Start();
        // The board exists only after both clicks, and Pieces reads it from that screen in printed
        // order.
        return Pieces(Play("click AdvanceButton", "click InstructionsAdvanceButton"));
    }

    private static string Labels(int pGood)
    {
        // Each pair gets three checks (shape, fill and colour), so the incorrect count is 3 minus
        // the good ones: 2 good prints 2 and 1.
        return $"text CorrectMatchesText: {pGood}\ntext IncorrectMatchesText: {3 - pGood}\n";
    }

    private static int Same(string pA, string pB)
    {
        return pA == pB ? 1 : 0;
    }

    [Fact]
    public void JoiningTwoShapesScoresThePairAndRemovesThemWithTheLine()
    {
        List<Piece> board = StartGame();
        Piece from = board[0], to = board[5];

        // The mouse is held while it moves, so this screen catches the line drawn between the
        // pieces before release.
        string dragging = Play($"down {from.X} {from.Y}", $"move {to.X} {to.Y}");
        string joined = Play($"up {to.X} {to.Y}");

        Assert.Matches(@"object Line\(Clone\): position \(-3.00, 3.00, 0.00\) rotation \(.+\) scale \(0.10, 0.10, 2.83\)", dragging);
        Assert.Contains(Labels(Good(from, to)), joined);
        // Only the joined pair leaves the board, and the other pieces keep their order and
        // coordinates.
        Assert.Equal(board.Except(new[] { from, to }), Pieces(joined));
        Assert.DoesNotContain("Line(Clone)", joined);
    }

    [Fact]
    public void ReleasingOnEmptySpaceOrTheStartShapeRemovesTheLineAndScoresNothing()
    {
        List<Piece> board = StartGame();
        Piece from = board[0];

        foreach (string release in new[] { "up 100 100", $"up {from.X} {from.Y}" })
        {
            string screen = Play($"down {from.X} {from.Y}", release);

            Assert.DoesNotContain("Line(Clone)", screen);
            // Both labels stay blank rather than showing zero, because nothing has been scored
            // yet.
            Assert.Contains("text CorrectMatchesText: \ntext IncorrectMatchesText: \n", screen);
            Assert.Equal(board, Pieces(screen));
        }
        // After the two failed drags, a normal join still works and removes exactly the first two
        // pieces.
        Assert.Equal(board.Skip(2), Pieces(Join(from, board[1])));
    }

    [Fact]
    public void EightPairsEndTheRoundWithTheRoundedPercentOfGoodChecks()
    {
        List<Piece> board = StartGame();
        int good = 0;
        string screen = null;

        // Neighbours in printed order are paired, so sixteen pieces make eight joins, and the last
        // join ends the round.
        for (int i = 0; i < board.Count; i += 2)
        {
            good += Good(board[i], board[i + 1]);
            screen = Join(board[i], board[i + 1]);
        }

        // Eight pairs of three checks make 24 checks: for example, 13 good checks give 1300 / 24.0
        // = 54.17, shown as 54%.
        Assert.Contains($"text ScorePercentText: {Math.Round(good * 100 / 24.0)}%\n", screen);
        Assert.Contains("button SubmitButton (selected)", Play("click ScoreAdvanceButton"));
    }

    [Fact]
    public void SavedShapeRulesDecideTheNextGamesScoring()
    {
        // The digit after each value is the index of its partner in SHAPES. Here those digits are
        // 1, 0 and 2, so Square and Circle partner each other and Triangle partners itself.
        PersistanceController.SaveItem("ShapeRules", "011022");
        PersistanceController.Save();
        List<Piece> board;
        // New boards are drawn until one holds three squares and a circle, since a board need not
        // contain them.
        do
        {
            board = StartGame();
        }
        while (board.Count(p => p.Shape == "Square") < 3 || !board.Any(p => p.Shape == "Circle"));
        Piece[] squares = board.Where(p => p.Shape == "Square").ToArray();
        Piece circle = board.First(p => p.Shape == "Circle");

        // A square and a circle pass the shape check by the saved rule. Fill and colour keep the
        // default self-partner rules, so they pass only when the two values are equal.
        Assert.Contains(Labels(1 + Same(squares[0].Fill, circle.Fill) + Same(squares[0].Color, circle.Color)), Join(squares[0], circle));
        // Two squares fail the shape check, since a square's partner is now a circle.
        Assert.Contains(Labels(Same(squares[1].Fill, squares[2].Fill) + Same(squares[1].Color, squares[2].Color)), Join(squares[1], squares[2]));
    }

    [Fact]
    public void ChangedRulesGiveEachValuesPartnerAndScoreFillAndColorByIt()
    {
        // Shape digits 1, 2 and 0 form a cycle: square to circle, circle to triangle, triangle to
        // square. FillRules swaps the two fills, and ColorRules pairs red with blue and keeps
        // green on itself.
        PersistanceController.SaveItem("ShapeRules", "011220");
        PersistanceController.SaveItem("FillRules", "0110");
        PersistanceController.SaveItem("ColorRules", "021100");
        PersistanceController.Save();
        List<Piece> board = StartGame();
        ScoreManager manager = ScoreManager.Instance;

        Assert.Equal(new[] { DynamicShape.Shape.Circle, DynamicShape.Shape.Triangle, DynamicShape.Shape.Square }, Enum.GetValues<DynamicShape.Shape>().Select(manager.GetRespectiveShape));
        Assert.Equal(new[] { DynamicShape.Fill.Polka, DynamicShape.Fill.Lines }, Enum.GetValues<DynamicShape.Fill>().Select(manager.GetRespectiveFill));
        Assert.Equal(new[] { DynamicShape.OutlineColor.Blue, DynamicShape.OutlineColor.Green, DynamicShape.OutlineColor.Red }, Enum.GetValues<DynamicShape.OutlineColor>().Select(manager.GetRespectiveColor));
        // The loop stops one pair short, so the eighth join, which would end the round, is never
        // made.
        for (int i = 0; i < board.Count - 2; i += 2)
        {
            Assert.Contains(Labels(Good(board[i], board[i + 1], "011220", "0110", "021100")), Join(board[i], board[i + 1]));
        }
    }

    [Fact]
    public void RandomizingChangesAtMostOnePartnerDigitAndSavesIt()
    {
        StartGame();
        string[] keys = { "ShapeRules", "FillRules", "ColorRules" };
        // These are the strings a fresh prefs file starts with, and each pass compares against the
        // strings saved by the pass before.
        string[] before = { "001122", "0011", "001122" };

        for (int round = 0; round < 30; round++)
        {
            ScoreManager.Instance.RandomizeSingleRuleAndSave();
            string[] after = keys.Select(k => PersistanceController.GetStringValue(k, null)).ToArray();

            var changes = Enumerable.Range(0, 3).SelectMany(r => Enumerable.Range(0, before[r].Length).Where(c => before[r][c] != after[r][c]).Select(c => (Rule: r, At: c))).ToList();
            Assert.True(changes.Count <= 1);
            // A change may touch only a partner digit, and the new digit must index a value of
            // that rule: under 3 for shapes and colours, under 2 for fills.
            Assert.All(changes, c => Assert.True(c.At % 2 == 1 && after[c.Rule][c.At] - '0' < before[c.Rule].Length / 2));
            before = after;
        }
    }
}
