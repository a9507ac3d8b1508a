using System;

/// <summary>
/// What the start screen and the save slots show of a saved career, kept under the "metadata"
/// tag of the slot file.
/// </summary>
public class SaveMetadata
{
    public string Name = string.Empty;
    public string ClubBadge = string.Empty;
    public DateTime GameDate;
    public DateTime SaveDate;
    public string BuildVersion = string.Empty;
    public string DataFileName = string.Empty;
    public int Balance;
    public int LeaguePosition;
    public int clubId;

    public SaveMetadata()
    {
    }
}
