/*
 * Checks Game's turn order, its undo snapshots, Team copies and the six-team cap on bare
 * GameObjects, with no scene loaded. NewGame wires a TeamsController to a Game and seeds
 * TeamsRecorder with the controller's live team list as its first snapshot. Each UpdateScore then
 * records a throw for the current team and moves the turn on, and Undo steps back through the
 * snapshots.
 */
using System.Collections.Generic;
using SynoTec;
using SynoTec.GameMode;
using SynoTec.Teams;
using UnityEngine;
using Xunit;

public class GameRulesTests : StandInTest
{
    static Game NewGame(int teams, int rounds)
    {
        var controller = new GameObject("TeamsController").AddComponent<TeamsController>();
        controller.predefinedTeamsNames = new List<string> { "A", "B", "C", "D", "E", "F" };
        // The first test cycles through exactly three teams after three AddTeam calls, so the
        // controller holds none before them here.
        for (int i = 0; i < teams; i++) controller.AddTeam();
        var game = new GameObject("Game").AddComponent<Game>();
        game.amountOfRoundForGame = rounds;
        game.teamsController = controller;
        // The first snapshot is the live list itself and not a copy; the undo test checks this
        // with Assert.Same.
        game.TeamsRecorder = new List<List<Team>> { controller.teams };
        return game;
    }

    [Fact]
    public void ThrowsGoTeamByTeamRoundByRoundAndTheLastOneEndsTheGame()
    {
        Game game = NewGame(3, 2);
        var seen = new List<(int team, int round)>();
        for (int i = 0; i < 6; i++)
        {
            seen.Add((game.GetCurrentTeamIndex(), game.GetCurrentRoundIndex()));
            Assert.False(game.finishedGame);
            game.UpdateScore(i);
        }
        Assert.Equal(new[] { (0, 0), (1, 0), (2, 0), (0, 1), (1, 1), (2, 1) }, seen);
        Assert.True(game.finishedGame);
        // The third team threw at i = 2 and i = 5, so its rounds read 2 and 5.
        Assert.Equal(new[] { 2, 5 }, game.GetCurrentTeams()[2].currentRoundsScore);
    }

    [Fact]
    public void UndoNeverRemovesTheFirstSnapshot()
    {
        Game game = NewGame(2, 3);
        List<Team> live = game.TeamsRecorder[0];
        // An Undo on the first snapshot has nothing to remove.
        game.Undo();
        game.UpdateScore(4);
        game.UpdateScore(2);
        game.Undo();
        // Undoing the second throw, worth 2, gives the turn back to team 1.
        Assert.Equal(1, game.GetCurrentTeamIndex());
        game.Undo();
        game.Undo();
        // One more Undo removes the 4, and the next one changes nothing, so only the live list
        // remains.
        Assert.Same(live, Assert.Single(game.TeamsRecorder));
        Assert.Equal(0, game.GetCurrentTeamIndex());
    }

    [Fact]
    public void CopiesKeepSnapshotsApart()
    {
        var team = new Team("A", 1, 7);
        team.currentRoundsScore.Add(3);
        Team copy = team.Copy();
        copy.currentRoundsScore.Add(5);
        Assert.Equal(new[] { 3 }, team.currentRoundsScore);
        // The Team constructor's arguments land in teamName, wonGames and totalScore, and Copy
        // keeps all three.
        Assert.Equal(("A", 1, 7), (copy.teamName, copy.wonGames, copy.totalScore));

        Game game = NewGame(2, 2);
        game.UpdateScore(5);
        game.UpdateScore(1);
        // Scores go into new snapshots: the live list keeps no scores, snapshot 1 holds only the
        // first throw and the second team's 1 is left to snapshot 2.
        Assert.Empty(game.TeamsRecorder[0][0].currentRoundsScore);
        Assert.Equal(new[] { 5 }, game.TeamsRecorder[1][0].currentRoundsScore);
        Assert.Empty(game.TeamsRecorder[1][1].currentRoundsScore);
    }

    [Fact]
    public void AddTeamStopsAtSix()
    {
        var controller = new GameObject("TeamsController").AddComponent<TeamsController>();
        controller.predefinedTeamsNames = new List<string> { "A", "B", "C", "D", "E", "F", "G" };
        controller.RestartTeams();
        Assert.Equal(new List<string> { "A", "B" }, controller.GetTeamsNames(controller.teams));
        // Starting from the two teams RestartTeams gives, six more AddTeam calls stop at F, and
        // the seventh name is never used.
        for (int i = 0; i < 6; i++) controller.AddTeam();
        Assert.Equal(new List<string> { "A", "B", "C", "D", "E", "F" }, controller.GetTeamsNames(controller.teams));
    }
}
