using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using NAudio.Wave;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using QuranWindows.UserControls.Main;
using QuranWindows.Views;
using QuranWindows.Views.Home;

namespace QuranWindows.UserControls;

/// <summary>
/// The recitation of the page shown (both pages of a spread): Load prepares it, BtnPlayr plays it
/// from the selected ayah and marks each ayah as its recitation starts, BtnPause pauses it. Each
/// surah's audio file is an audio_tracks row; an ayah's start and end in it an audio_timing row.
/// </summary>
public partial class PlayerUC : UserControl
{
    private TelawaStartEnd telawa = new();
    private WaveOut output;
    private AudioFileReader reader;
    private readonly DispatcherTimer timer = new() { Interval = TimeSpan.FromMilliseconds(200) };

    public PlayerUC()
    {
        InitializeComponent();
        timer.Tick += (s, e) => FollowAyah();
    }

    /// <summary>
    /// Stops what plays and prepares the recitation of the page(s) shown: the page's ayahs in
    /// reading order (text rows of editions up to 4, highlights rows of image editions), their
    /// timings in the same order and their surahs' tracks.
    /// </summary>
    public void Load()
    {
        Stop();
        telawa = new TelawaStartEnd();
        long first = App.QuranSetting.PageID;
        long last = HomePage.ActivePage == HomePage.PageType.QuranOnePage ? first + 1 : first;
        using var content = new SqliteDContextService();
        if (App.QuranSetting.MoshafID <= 4)
        {
            telawa.AyahList = content.ayah_madina.Where(a => a.Masahef_id == App.QuranSetting.MoshafID && a.page_id >= first && a.page_id <= last
                && a.Type == (int)ayah_madina_type.text).OrderBy(a => a.page_id).ThenBy(a => a.id).AsEnumerable()
                .DistinctBy(a => (a.surah_id, a.ayah_number)).ToList();
        }
        else
        {
            using var user = new SqliteDContextServiceUser();
            telawa.AyahListImagMoshaf = user.highlights.Where(h => h.moshaf_id == App.QuranSetting.MoshafID
                && h.page_id >= first && h.page_id <= last && h.type == (int)PageOverlayType.Verse).OrderBy(h => h.page_id).ThenBy(h => h.id).AsEnumerable()
                .DistinctBy(h => (h.sura_id, h.aya_id)).ToList();
        }
        var ayahs = telawa.AyahList.Select(a => (a.surah_id, a.ayah_number))
            .Concat(telawa.AyahListImagMoshaf.Select(h => (h.sura_id, h.aya_id))).ToList();
        var surahs = ayahs.Select(a => a.Item1).Distinct().ToList();
        var timings = content.audio_timing.Where(t => surahs.Contains(t.surah_id)).ToList();
        telawa.AyaTimingList = ayahs.Select(a => timings.FirstOrDefault(t => t.surah_id == a.Item1 && t.ayah_number == a.Item2))
            .Where(t => t != null).ToList();
        telawa.AudioTrackList = content.audio_tracks.Where(t => surahs.Contains(t.surah_id)).ToList();
    }

    /// <summary>Plays from the selected ayah (the page's first when it is not on the page), or goes on after a pause.</summary>
    private void BtnPlayr_Click(object sender, RoutedEventArgs e)
    {
        if (output?.PlaybackState == PlaybackState.Paused)
        {
            output.Play();
            timer.Start();
            ShowPlaying(true);
            return;
        }
        int selected = telawa.AyaTimingList.FindIndex(t => t.surah_id == App.QuranSetting.SuraID && t.ayah_number == App.QuranSetting.AyahSelect);
        PlayFrom(Math.Max(selected, 0));
    }

    private void BtnPause_Click(object sender, RoutedEventArgs e)
    {
        output?.Pause();
        timer.Stop();
        ShowPlaying(false);
    }

    /// <summary>Plays the ayah at this place of the timing list, opening its surah's track when another one plays.</summary>
    private void PlayFrom(int index)
    {
        var timing = index < telawa.AyaTimingList.Count ? telawa.AyaTimingList[index] : null;
        var track = timing == null ? null : telawa.AudioTrackList.FirstOrDefault(t => t.surah_id == timing.surah_id);
        if (track == null)
        {
            Stop();
            return;
        }
        if (track != telawa.CurrentAudioTrack)
        {
            Stop();
            reader = new AudioFileReader(Path.Combine(SqliteDContextService.DataFolder, track.file_path));
            output = new WaveOut();
            output.Init(reader);
            telawa.CurrentAudioTrack = track;
        }
        telawa.CurrentAyaTiming = timing;
        reader.CurrentTime = TimeSpan.FromMilliseconds(timing.start_time);
        output.Play();
        timer.Start();
        ShowPlaying(true);
        MarkAyah(timing);
    }

    /// <summary>
    /// When the playing ayah's end is reached, the next ayah plays. The reader's position runs
    /// ahead of what is heard by WaveOut's buffer, so an ayah that starts where this one ends, on
    /// the same track, plays on without a seek, which would replay that buffer.
    /// </summary>
    private void FollowAyah()
    {
        if (reader.CurrentTime.TotalMilliseconds >= telawa.CurrentAyaTiming.end_time)
        {
            int index = telawa.AyaTimingList.IndexOf(telawa.CurrentAyaTiming) + 1;
            var next = index < telawa.AyaTimingList.Count ? telawa.AyaTimingList[index] : null;
            if (next != null && next.surah_id == telawa.CurrentAyaTiming.surah_id && next.start_time == telawa.CurrentAyaTiming.end_time)
            {
                telawa.CurrentAyaTiming = next;
                MarkAyah(next);
            }
            else
            {
                PlayFrom(index);
            }
        }
    }

    /// <summary>
    /// The ayah being recited becomes the selected one and is marked on its page. When the
    /// recitation moves on to another shown page, the page it leaves is unmarked (marked with an
    /// ayah that no page holds).
    /// </summary>
    private void MarkAyah(audio_timing timing)
    {
        App.QuranSetting.SuraID = timing.surah_id;
        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = timing.ayah_number;
        if (App.QuranSetting.MoshafID <= 4)
        {
            var left = telawa.CurrentAyah;
            telawa.CurrentAyah = telawa.AyahList.First(a => a.surah_id == timing.surah_id && a.ayah_number == timing.ayah_number);
            if (left != null && left.page_id != telawa.CurrentAyah.page_id)
            {
                ShownPage(left.page_id)?.HighliteAya(new ayah());
            }
            ShownPage(telawa.CurrentAyah.page_id)?.HighliteAya(new ayah { ayah_number = timing.ayah_number, surah_id = timing.surah_id });
        }
        else
        {
            var left = telawa.CurrentAyahImagMosahf;
            telawa.CurrentAyahImagMosahf = telawa.AyahListImagMoshaf.First(h => h.sura_id == timing.surah_id && h.aya_id == timing.ayah_number);
            if (left != null && left.page_id != telawa.CurrentAyahImagMosahf.page_id)
            {
                ShownPage(left.page_id)?.HighliteAyaImag(new highlights());
            }
            ShownPage(telawa.CurrentAyahImagMosahf.page_id)?.HighliteAyaImag(telawa.CurrentAyahImagMosahf);
        }
    }

    /// <summary>The page control showing this page: one of the spread, or the list's page.</summary>
    private static QuranViewUC ShownPage(long pageId)
    {
        var pages = HomePage.ActivePage == HomePage.PageType.QuranOnePage
            ? new[] { QuranView1.QuranViewUCCodeRight, QuranView1.QuranViewUCCodeLeft }
            : QuranView3.ItemsControlCodeQuranPage.Items.OfType<QuranViewUC>().ToArray();
        return pages.FirstOrDefault(p => (long)p.GetValue(QuranViewUC.PageIDProperty) == pageId);
    }

    private void Stop()
    {
        timer.Stop();
        output?.Dispose();
        reader?.Dispose();
        output = null;
        reader = null;
        telawa.CurrentAudioTrack = null;
        ShowPlaying(false);
    }

    private void ShowPlaying(bool playing)
    {
        BtnPlayr.Visibility = playing ? Visibility.Collapsed : Visibility.Visible;
        BtnPause.Visibility = playing ? Visibility.Visible : Visibility.Collapsed;
    }
}
