/*
 * Holds the state of a recitation range: its type, a repeat count, the current ayah with its page
 * highlight, timing and audio track, and matching lists of each for the whole range.
 */
using System.Collections.Generic;
using QuranWindows.Sqlite.DataModel;



namespace QuranWindows.UserControls;

public class TelawaStartEnd
{

    public int TelawaStartEndType { get; set; }
    public int CountRepeat { get; set; }
    public ayah_madina? CurrentAyah { get; set; }
    public highlights? CurrentAyahImagMosahf { get; set; }
    /// <summary>
    /// Unlike the other current-item members, this is a field that starts as an empty instance, not
    /// null.
    /// </summary>
    public audio_timing? CurrentAyaTiming = new();
    public audio_tracks? CurrentAudioTrack { get; set; }


    public List<ayah_madina> AyahList = new();
    public List<highlights> AyahListImagMoshaf = new();
    public List<audio_timing> AyaTimingList = new();
    public List<audio_tracks> AudioTrackList = new();
}
