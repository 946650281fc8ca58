using NAudio.Wave;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QuranWindows.Views.Popup
{
    /// <summary>
    /// Records the selected ayah in the reader's own voice, or plays and deletes a recording. The
    /// caller chooses the mode in HearFirst and reads the outcome in IsRecordAdded once the window
    /// has closed.
    /// </summary>
    public partial class RecordPupUpUC : UserControl
    {
        /// <summary>2 records the selected ayah, 1 plays the given recording.</summary>
        public static int HearFirst = 2;
        /// <summary>"add" once a recording is saved, "delete" once one is deleted, else "none".</summary>
        public static string IsRecordAdded = "none";

        private readonly user_saves saves;
        private WaveIn recorder;
        private WaveFileWriter writer;
        private WaveOut player;
        private WaveFileReader reader;
        /// <summary>Set by Stop: that recording is kept; one cut short by closing the window is dropped.</summary>
        private bool keep;

        public RecordPupUpUC(user_saves saves)
        {
            InitializeComponent();
            this.saves = saves;
            btnRecord.Visibility = HearFirst == 2 ? Visibility.Visible : Visibility.Collapsed;
            btnPlay.Visibility = btnDelete.Visibility = HearFirst == 1 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Records the default microphone into a new WAV file under the data folder.</summary>
        private void btnRecord_Click(object sender, RoutedEventArgs e)
        {
            var folder = Path.Combine(SqliteDContextService.DataFolder, "records");
            Directory.CreateDirectory(folder);
            saves.save_file_path = Path.Combine(folder, App.QuranSetting.SuraID + "_" + App.QuranSetting.AyahSelect + "_" + DateTime.Now.Ticks + ".wav");
            recorder = new WaveIn { WaveFormat = new WaveFormat(44100, 1) };
            writer = new WaveFileWriter(saves.save_file_path, recorder.WaveFormat);
            // DataAvailable comes on the recording thread; RecordingStopped follows the last of it.
            recorder.DataAvailable += (s, a) => writer.Write(a.Buffer, 0, a.BytesRecorded);
            recorder.RecordingStopped += Recorder_RecordingStopped;
            recorder.StartRecording();
            btnRecord.IsEnabled = false;
        }

        /// <summary>
        /// Comes back on the UI thread once the microphone is released. A recording ended by Stop is
        /// saved for the selected ayah on its page in the current edition, found as
        /// MuAddToFavor_Click finds it (text editions up to 4, image editions from 11), and the
        /// window closes.
        /// </summary>
        private void Recorder_RecordingStopped(object sender, StoppedEventArgs e)
        {
            writer.Dispose();
            recorder.Dispose();
            recorder = null;
            if (!keep)
            {
                File.Delete(saves.save_file_path);
                return;
            }
            using var sqliteDContextUser = new SqliteDContextServiceUser();
            saves.save_ayah_id = App.QuranSetting.AyahSelect;
            saves.save_sura_id = App.QuranSetting.SuraID;
            saves.save_mushaf_id = App.QuranSetting.MoshafID;
            saves.Rawaya_id = App.QuranSetting.RewayID;
            if (saves.save_mushaf_id >= 11)
            {
                saves.save_page_id = sqliteDContextUser.highlights.Where(h => h.aya_id == saves.save_ayah_id && h.sura_id == saves.save_sura_id && h.moshaf_id == saves.save_mushaf_id)
                    .Select(h => h.page_id).FirstOrDefault();
            }
            else
            {
                using var sqliteDContext = new SqliteDContextService();
                saves.save_page_id = sqliteDContext.ayah_madina.Where(g => g.ayah_number == saves.save_ayah_id && g.surah_id == saves.save_sura_id && g.Masahef_id == saves.save_mushaf_id)
                    .Select(g => (long?)g.page_id).FirstOrDefault()
                    ?? sqliteDContext.ayah.Where(x => x.ayah_number == saves.save_ayah_id && x.surah_id == saves.save_sura_id).Select(x => x.page_id).FirstOrDefault();
            }
            sqliteDContextUser.user_saves.Add(saves);
            sqliteDContextUser.SaveChanges();
            IsRecordAdded = "add";
            Window.GetWindow(this)?.Close();
        }

        /// <summary>Plays the recording from its start.</summary>
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            StopPlaying();
            reader = new WaveFileReader(saves.save_file_path);
            player = new WaveOut();
            player.Init(reader);
            player.Play();
        }

        /// <summary>Ends the recording, which is then kept, or the playback.</summary>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            if (recorder != null)
            {
                keep = true;
                recorder.StopRecording();
            }
            StopPlaying();
        }

        /// <summary>Deletes the recording's row and its file, and closes the window.</summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            StopPlaying();
            using var sqliteDContextUser = new SqliteDContextServiceUser();
            sqliteDContextUser.user_saves.Remove(saves);
            sqliteDContextUser.SaveChanges();
            File.Delete(saves.save_file_path);
            IsRecordAdded = "delete";
            Window.GetWindow(this)?.Close();
        }

        /// <summary>Closing the window stops the microphone and the playback.</summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            recorder?.StopRecording();
            StopPlaying();
        }

        /// <summary>Releases the player and the file, so that it can be played again or deleted.</summary>
        private void StopPlaying()
        {
            player?.Dispose();
            reader?.Dispose();
            player = null;
            reader = null;
        }
    }
}
