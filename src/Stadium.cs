using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Stadium layouts of eight pieces (stands at even locations, corners at odd ones, see
/// StadiumPiece), and the managed club's own stadium, which the stadium builder upgrades piece by
/// piece.
/// </summary>
public static class Stadium
{
    /// <summary>The managed club's stadium; the same array as Game.g_StadiumPieces.</summary>
    public static StadiumPiece[] yourStadium = new StadiumPiece[0];
    public static bool yourStadiumGenerated;
    /// <summary>The mowing pattern of the managed club's pitch (texture "Pitches/pitch" + n).</summary>
    public static int yourGrassCut;

    /// <summary>
    /// The layout of a club's stadium (-1 for the managed club): the club's own known layout, else
    /// the known layout closest in size, else stands built up to the stadium's capacity. With
    /// isYourStadium the layout becomes the managed club's stadium.
    /// </summary>
    public static StadiumPiece[] SetupStadium(int clubID, bool isYourStadium)
    {
        Game game = Game.instance;
        if (clubID == -1)
        {
            clubID = game.ManagedClub != null && game.ManagedClub.Length > game.g_currUser ? game.ManagedClub[game.g_currUser].ClubID : game.g_startClubID;
        }

        StadiumStaticData.StadiumBuilding building;
        if (!StadiumStaticData.ALL_STADIUMS.TryGetValue(Club.GetClubDataID(clubID), out building))
        {
            Dictionary<int, int> clubs = Club.GetClubInGameAndWikiIDs();
            building = StadiumStaticData.ALL_STADIUMS.Keys.Any(clubs.ContainsKey) ? StadiumStaticData.GetFallbackStadium(clubID) : BuildingForCapacity(clubID);
        }

        StadiumPiece[] pieces = new StadiumPiece[8];
        for (int location = 0; location < pieces.Length; location++)
        {
            pieces[location] = new StadiumPiece(location, building.stands[location]);
            pieces[location].roofType = building.roof[location];
        }
        pieces = CalculateEndCaps(pieces);

        if (isYourStadium)
        {
            yourStadium = pieces;
            yourStadiumGenerated = true;
            game.g_StadiumPieces = pieces;
        }
        return pieces;
    }

    /// <summary>
    /// All eight pieces at one level, the lowest whose capacity covers the stadium's size (stands
    /// covered, corners open).
    /// </summary>
    static StadiumStaticData.StadiumBuilding BuildingForCapacity(int clubID)
    {
        int size = StadiumData.GetSize(Club.GetStadiumDataID(clubID));
        int level = 1;
        while (level < 8 && Enumerable.Range(0, 8).Sum(location => StadiumStaticData.GetStadiumPieceCapacity(level, location)) < size)
        {
            level++;
        }
        return new StadiumStaticData.StadiumBuilding(Enumerable.Repeat(level, 8).ToArray(), Enumerable.Repeat(1, 8).ToArray());
    }

    /// <summary>
    /// A piece needs an end cap on each side where the neighbouring piece is lower.
    /// </summary>
    public static StadiumPiece[] CalculateEndCaps(StadiumPiece[] pieces)
    {
        int count = pieces.Length;
        for (int i = 0; i < count; i++)
        {
            StadiumPiece left = pieces[(i + count - 1) % count];
            StadiumPiece right = pieces[(i + 1) % count];
            pieces[i].leftCap = left.pieceLevel < pieces[i].pieceLevel;
            pieces[i].rightCap = right.pieceLevel < pieces[i].pieceLevel;
        }
        return pieces;
    }

    /// <summary>
    /// A new piece gets a roof when most of the built pieces have one.
    /// </summary>
    public static bool ShouldPieceHaveRoof(StadiumPiece[] stadium)
    {
        List<StadiumPiece> built = stadium.Where(p => p.pieceLevel > 0).ToList();
        return built.Count > 0 && built.Count(p => p.roofType != 0) * 2 >= built.Count;
    }

    /// <summary>
    /// Starts building a piece of the managed club's stadium up to the level; it stays under
    /// construction until Game.Continue reaches g_StadiumPieceConstructionFinish.
    /// </summary>
    public static void UpgradePiece(int location, int level)
    {
        StadiumPiece piece = yourStadium[location];
        piece.pieceLevel = level;
        piece.underConstruction = true;
        if (piece.roofType == 0 && ShouldPieceHaveRoof(yourStadium))
        {
            piece.roofType = 1;
        }
        CalculateEndCaps(yourStadium);
        Game.instance.g_StadiumPieces = yourStadium;
    }
}
