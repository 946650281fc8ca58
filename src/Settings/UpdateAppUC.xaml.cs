/*
 * Lets the user refresh book information in three groups (Tafseer, Tarjama, Aloum) from a remote
 * book service, and turn an auto-update flag on or off. Each group's button sets the shared cat
 * and type fields and calls its Download method. That method reads the group's stored last-update
 * time from the user database and fetches the first page synchronously to learn the total and page
 * count. It then starts that group's BackgroundWorker with the category and type, and the worker
 * fetches and stores each page in turn. The completed handler writes the current UTC time back to
 * the settings row only when the run stored every page, and a click while the icon shows Pause
 * cancels the run.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuranWindows.APIs.Models;
using QuranWindows.APIs.Services;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.UserEngine;
using QuranWindows.Views.Home;
using QuranWindows.Services;
using QuranWindows.Properties;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;

namespace QuranWindows.UserControls.Settings
{
    /// <summary>
    /// Interaction logic for UpdateAppUC.xaml
    /// </summary>
    public partial class UpdateAppUC : UserControl
    {
        /// <summary>
        /// Page sizes for the three groups, set on each download click from the full-update radio
        /// (10 or 5 for Tafseer and Tarjama, 100 or 10 for Aloum) and then lowered to the first
        /// answer's Total when that is smaller. Each worker sends its size with every page request,
        /// and the progress text multiplies it by the page index.
        /// </summary>
        int BookLimitTafseer = 0;
        int BookLimitTarjama = 0;
        int BookLimitAloum = 0;
        /// <summary>
        /// cat, type and MetaBookAPI are shared by all three groups and set by the button clicked
        /// last. Each group's worker is handed its category and type when it starts and keeps its
        /// own first answer (MetaBookTafseer, MetaBookTarjama, MetaBookAloum), so a second group's
        /// download does not change a running one.
        /// </summary>
        string cat; int type;
        /// <summary>
        /// Settings rows looked up by name when a download starts. The worker reads setting_value
        /// as the last_update filter for every page, and the completed handler writes the new time
        /// into the same row. SettingsAutoUpdate holds the auto-update flag row and is filled by
        /// load.
        /// </summary>
        settings SettingsUpdatedBookTafseer, SettingsUpdatedBookTarjama, SettingsUpdatedBookAloum, SettingsAutoUpdate;
        /// <summary>
        /// The workers are created here but only get their DoWork, ProgressChanged and
        /// RunWorkerCompleted handlers in load, after its one-second delay.
        /// </summary>
        BackgroundWorker workerBookTafseer = new BackgroundWorker();
        BackgroundWorker workerBookTarjama = new BackgroundWorker();
        BackgroundWorker workerBookAloum = new BackgroundWorker();
        MetaModelAPI MetaBookAPI = new MetaModelAPI();
        /// <summary>
        /// Each group keeps its own first-page meta. The worker's loop bound and the completion
        /// text read these copies, while MetaBookAPI is replaced by whichever group's button was
        /// clicked last.
        /// </summary>
        MetaModelAPI MetaBookTafseer, MetaBookTarjama, MetaBookAloum;

        /// <summary>
        /// A single user-database context serves all three groups and the auto-update checkbox;
        /// every save in this control goes through it.
        /// </summary>
        private readonly SqliteDContextServiceUser dbUser = new SqliteDContextServiceUser();
        public UpdateAppUC()
        {
            InitializeComponent();
            // load is async void and is not awaited, so the constructor returns at once and the
            // setup finishes about a second later.
            load();
        }
        /// <summary>
        /// Opens the home page's top drawer while loading, waits off the UI thread, then queues the
        /// settings read and worker wiring back onto the UI thread before closing the drawer.
        /// </summary>
        public async void load()
        {
            // Loading Drawer
            HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;

            await Task.Run(new Action(() =>
            {
                // The one-second pause runs on a thread-pool thread, so the UI stays responsive
                // while the drawer is shown.
                Thread.Sleep(1000);
                // The database read and the checkbox and worker setup are queued on the
                // Dispatcher. The returned operation is not awaited, so the Task.Run body ends as
                // soon as the work is queued.
                this.Dispatcher.InvokeAsync(() =>
               {
                   SettingsAutoUpdate = dbUser.Settings.Where(x => x.setting_name == "IsAutoUpdateInfo").FirstOrDefault();
                   if (SettingsAutoUpdate != null)
                   {
                       // Any stored value other than "0" ticks the box: "1" ticks it, "0" clears
                       // it. With no row, the box keeps its XAML state and SettingsAutoUpdate
                       // stays null.
                       ChkAutoUpdateInfo.IsChecked = (SettingsAutoUpdate.setting_value == "0") == false;
                   }
                   // The handlers are attached here once per control instance. Each worker reports
                   // the page index as its progress value and accepts cancellation requests.
                   workerBookTafseer.WorkerReportsProgress = true;
                   workerBookTafseer.WorkerSupportsCancellation = true;
                   workerBookTafseer.DoWork += new DoWorkEventHandler(worker_DoWorkBookTafseer);
                   workerBookTafseer.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChangedBookTafseer);
                   workerBookTafseer.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompletedBookTafseer);

                   workerBookTarjama.WorkerReportsProgress = true;
                   workerBookTarjama.WorkerSupportsCancellation = true;
                   workerBookTarjama.DoWork += new DoWorkEventHandler(worker_DoWorkBookTarjama);
                   workerBookTarjama.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChangedBookTarjama);
                   workerBookTarjama.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompletedBookTarjama);

                   workerBookAloum.WorkerReportsProgress = true;
                   workerBookAloum.WorkerSupportsCancellation = true;
                   workerBookAloum.DoWork += new DoWorkEventHandler(worker_DoWorkBookAloum);
                   workerBookAloum.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChangedBookAloum);
                   workerBookAloum.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompletedBookAloum);
               });
            }));
            // Closes the drawer only if it is still open when the background delay completes.
            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen)
            { HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false; }
        }
        private void btnDownloadBookInfoTafseer_Click(object sender, RoutedEventArgs e)
        {
            // type and cat are written to the shared fields and then handed to the worker as a
            // tuple when a run starts. The worker passes type to FillElasticDataBooksAsync with
            // every page.
            type = 1;
            cat = "304";
            DownloadBookInfoTafseer();
        }
        /// <summary>
        /// Acts as a toggle. With the Pause icon showing, a click requests cancellation and shows
        /// Download again. Otherwise it reads the stored time, fetches page 0 to size the run,
        /// updates the labels and starts the worker.
        /// </summary>
        private void DownloadBookInfoTafseer()
        {
            // Read on every click, so changing the radio between clicks changes the page size of
            // the next run.
            BookLimitTafseer = RdbFullUpdateInfo.IsChecked == true ? 10 : 5;
            if (
                iconDownloadedBookTafseer.Kind == MaterialDesignThemes.Wpf.PackIconKind.Pause)
            {
                // CancelAsync only sets CancellationPending. The worker checks it before each
                // page, so a page already being stored finishes first.
                workerBookTafseer.CancelAsync();
                iconDownloadedBookTafseer.Kind = MaterialDesignThemes.Wpf.PackIconKind.Download;
            }
            else
            {
                // Reached when the icon shows Download but a run is still ending, for example
                // right after a cancel. IsBusy stays true until that run ends, so the
                // RunWorkerAsync check below does not start a second one.
                if (workerBookTafseer.IsBusy)
                {
                    workerBookTafseer.CancelAsync();
                }
                // FirstOrDefault returns null when no row named UpdatedDateBooksTafseer exists.
                SettingsUpdatedBookTafseer = dbUser.Settings.Where(x => x.setting_name == "UpdatedDateBooksTafseer").FirstOrDefault();
                // With the full-update radio selected, last_update is cleared on the tracked
                // settings entity, so the query asks for every active book in the category rather
                // than only those changed since the stored time. Once every page is stored, the
                // completed handler overwrites this value with the current time.
                SettingsUpdatedBookTafseer.setting_value = RdbLastUpdateInfo.IsChecked == true ? SettingsUpdatedBookTafseer.setting_value : null;
                // .Result blocks the UI thread until the first page answers. Only its Meta is used
                // here; the worker fetches page 0 again to store its books.
                BooksModelAPI firstPage = new BooksServiceAPI()
                    .GetBooksAsync<Books>(
                    new BookCriteriaServiceAPI
                    {
                        limit = BookLimitTafseer,
                        pageIndex = 0,
                        isSortByUpdatedAt = true,
                        isSortTypeDESC = true,
                        last_update = SettingsUpdatedBookTafseer.setting_value,
                        categories = cat,
                        is_active = "1",
                        with_books_having_docs = 0,
                        lang = ""
                    }).Result;
                // On a null answer, the icon, labels and worker stay as they were, so the button
                // is ready for another try.
                if (firstPage == null)
                {
                    return;
                }
                // The same meta goes to the shared MetaBookAPI and to the group's own
                // MetaBookTafseer, which the worker and the completed handler read later.
                MetaBookAPI = MetaBookTafseer = firstPage.Meta;
                // Example: with full update the limit is 10. A Total of 4 lowers it to 4, and a
                // Total of 0 sets it to 1 and then stops below with the no-new-update text.
                if (MetaBookAPI.Total == 0)
                {
                    BookLimitTafseer = 1;
                }
                else if (BookLimitTafseer > MetaBookAPI.Total)
                {
                    BookLimitTafseer = MetaBookAPI.Total;
                }

                // Nothing is started when the filter matches no books, so the icon keeps its
                // current kind and the stored time is not changed.
                if (MetaBookAPI.Total == 0)
                {
                    txtTotalBooksTafseer.Text = Properties.Resources.NoNewUpdate;
                    txtTotalBooksTafseer.Foreground = new SolidColorBrush(Colors.Red);
                    return;
                }
                // The worker reports page indexes from 0 up to LastPage, and these two bounds give
                // the bar its range.
                progressBarBookTafseer.Minimum = MetaBookAPI.CurrentPage;
                progressBarBookTafseer.Maximum = MetaBookAPI.LastPage;
                txtTotalBooksTafseer.Text = MetaBookAPI.Total.ToString() + " " + Properties.Resources.Book;
                // When an earlier run is still ending, no new run starts, yet the icon below still
                // turns to Pause. The next click then takes the cancel branch.
                if (!workerBookTafseer.IsBusy)
                {
                    workerBookTafseer.RunWorkerAsync((cat, type));
                }
                iconDownloadedBookTafseer.Kind = MaterialDesignThemes.Wpf.PackIconKind.Pause;
            }
        }
        /// <summary>
        /// Runs on a worker thread. It reads the group fields set by DownloadBookInfoTafseer before
        /// the run started: MetaBookTafseer, BookLimitTafseer and the settings row.
        /// </summary>
        private void worker_DoWorkBookTafseer(object sender, DoWorkEventArgs e)
        {
            // This run's category and type, as its button set them; a later click on another
            // group's button changes the fields, not these.
            var (cat, type) = ((string, int))e.Argument;
            // Checked before the loop, so a cancel requested between the start and the first page
            // stores nothing.
            if (workerBookTafseer.CancellationPending == true)
            {
                return;
            }
            else
            {
                // i runs from 1 to LastPage + 1 and requests page indexes 0 through LastPage. For
                // example, LastPage 3 gives four requests for pages 0, 1, 2 and 3, each reported
                // before it is fetched.
                for (int i = 1; i <= (MetaBookTafseer.LastPage + 1); i++)
                {
                    (sender as BackgroundWorker).ReportProgress(i - 1);
                    // Checked after each report and before each request. A cancel made during a
                    // request takes effect before the next page.
                    if (workerBookTafseer.CancellationPending == true)
                    {
                        return;
                    }
                    else
                    {
                        // Waits until the page is stored; a page the server does not answer
                        // ends the run with an error.
                        DownloadBooksCategoriesAuthorsInfo.FillElasticDataBooksAsync(
                            new BookCriteriaServiceAPI
                            { 
                                isSortTypeASC = true,
                                limit = BookLimitTafseer,
                                pageIndex = i - 1,
                                isSortByUpdatedAt = true,
                                isSortTypeDESC = true,
                                last_update = SettingsUpdatedBookTafseer.setting_value,
                                categories = cat,
                                is_active = "1",
                                with_books_having_docs = 0,
                                lang = ""
                            }, true, type).Wait();

                    }
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread. For example, progress value 3 with a limit of 5 shows 15 followed
        /// by the From text. Once a cancel is pending, later reports leave the bar and text as they
        /// were.
        /// </summary>
        private void worker_ProgressChangedBookTafseer(object sender, ProgressChangedEventArgs e)
        {
            if (workerBookTafseer.CancellationPending == true)
            {
                return;
            }
            progressBarBookTafseer.Value = e.ProgressPercentage;
            txtCurrentBookTafseer.Text = (e.ProgressPercentage * BookLimitTafseer) + " " + Properties.Resources.From;
        }
        /// <summary>
        /// Runs on the UI thread after the worker returns, whether it finished, was cancelled or
        /// threw.
        /// </summary>
        private void worker_RunWorkerCompletedBookTafseer(object sender, RunWorkerCompletedEventArgs e)
        {
            iconDownloadedBookTafseer.FlowDirection = FlowDirection.LeftToRight;
            // The current-count label is set to the full Total in every outcome, including a
            // cancelled or failed run.
            txtCurrentBookTafseer.Text = MetaBookTafseer.Total.ToString() + " " + Properties.Resources.From;
            // CancellationPending is still set after a cancelled run, so the tick icon and the
            // new time only come when every page was stored; a cancelled or failed run keeps the
            // old time, and the next incremental update asks for the missed books again.
            if (workerBookTafseer.CancellationPending == false && e.Error == null)
            {
                iconDownloadedBookTafseer.Kind = MaterialDesignThemes.Wpf.PackIconKind.CheckBold;
                // The time is written in UTC with a fixed pattern and the "en" culture, so digits
                // and separators do not follow the user's culture. Hour 9 is written as 09. The
                // next incremental run sends this string as last_update.
                SettingsUpdatedBookTafseer.setting_value = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en"));
                // Writes the new time to the user database at once.
                dbUser.Settings.Update(SettingsUpdatedBookTafseer);
                dbUser.SaveChanges();
            }
            else
            {
                iconDownloadedBookTafseer.Kind = MaterialDesignThemes.Wpf.PackIconKind.Download;
            }
        }
        private void btnDownloadBookInfoTarjama_Click(object sender, RoutedEventArgs e)
        {
            // Tarjama's type and category; they go to the worker through the tuple, as in the
            // Tafseer group.
            type = 2;
            cat = "306";
            DownloadBookInfoTarjama();
        }
        /// <summary>
        /// Same toggle and sizing flow as DownloadBookInfoTafseer, using the Tarjama worker,
        /// controls, MetaBookTarjama and the UpdatedDateBooksTarjama row.
        /// </summary>
        private void DownloadBookInfoTarjama()
        {
            BookLimitTarjama = RdbFullUpdateInfo.IsChecked == true ? 10 : 5;
            if (
                iconDownloadedBookTarjama.Kind == MaterialDesignThemes.Wpf.PackIconKind.Pause)
            {
                workerBookTarjama.CancelAsync();
                iconDownloadedBookTarjama.Kind = MaterialDesignThemes.Wpf.PackIconKind.Download;
            }
            else
            {
                if (workerBookTarjama.IsBusy)
                {
                    workerBookTarjama.CancelAsync();
                }
                SettingsUpdatedBookTarjama = dbUser.Settings.Where(x => x.setting_name == "UpdatedDateBooksTarjama").FirstOrDefault();
                // As with Tafseer, a full update clears the stored time on the tracked row, so the
                // first page and every worker page ask without a last_update filter.
                SettingsUpdatedBookTarjama.setting_value = RdbLastUpdateInfo.IsChecked == true ? SettingsUpdatedBookTarjama.setting_value : null;
                BooksModelAPI firstPage = new BooksServiceAPI()
                    .GetBooksAsync<Books>(
                    new BookCriteriaServiceAPI
                    {
                        limit = BookLimitTarjama,
                        pageIndex = 0,
                        isSortByUpdatedAt = true,
                        isSortTypeDESC = true,
                        last_update = SettingsUpdatedBookTarjama.setting_value,
                        categories = cat,
                        is_active = "1",
                        with_books_having_docs = 0,
                        lang = ""
                    }).Result;

                if (firstPage == null)
                {
                    return;
                }
                // The worker's page loop and the completed handler read MetaBookTarjama, which is
                // kept apart from the shared MetaBookAPI.
                MetaBookAPI = MetaBookTarjama = firstPage.Meta;
                if (MetaBookAPI.Total == 0)
                {
                    BookLimitTarjama = 1;
                }
                else if (BookLimitTarjama > MetaBookAPI.Total)
                {
                    BookLimitTarjama = MetaBookAPI.Total;
                }

                if (MetaBookAPI.Total == 0)
                {
                    txtTotalBooksTarjama.Text = Properties.Resources.NoNewUpdate;
                    txtTotalBooksTarjama.Foreground = new SolidColorBrush(Colors.Red);
                    return;
                }
                progressBarBookTarjama.Minimum = MetaBookAPI.CurrentPage;
                progressBarBookTarjama.Maximum = MetaBookAPI.LastPage;
                txtTotalBooksTarjama.Text = MetaBookAPI.Total.ToString() + " " + Properties.Resources.Book;
                if (!workerBookTarjama.IsBusy)
                {
                    workerBookTarjama.RunWorkerAsync((cat, type));
                }
                iconDownloadedBookTarjama.Kind = MaterialDesignThemes.Wpf.PackIconKind.Pause;
            }
        }
        /// <summary>
        /// Runs on a worker thread and requests pages 0 through MetaBookTarjama.LastPage, with the
        /// size and filter fixed by DownloadBookInfoTarjama.
        /// </summary>
        private void worker_DoWorkBookTarjama(object sender, DoWorkEventArgs e)
        {
            // This run's category and type, as its button set them; a later click on another
            // group's button changes the fields, not these.
            var (cat, type) = ((string, int))e.Argument;
            if (workerBookTarjama.CancellationPending == true)
            {
                return;
            }
            else
            {
                // Example: LastPage 2 gives three requests, pages 0, 1 and 2.
                for (int i = 1; i <= (MetaBookTarjama.LastPage + 1); i++)
                {
                    (sender as BackgroundWorker).ReportProgress(i - 1);
                    if (workerBookTarjama.CancellationPending == true)
                    {
                        return;
                    }
                    else
                    {
                        DownloadBooksCategoriesAuthorsInfo.FillElasticDataBooksAsync(
                            new BookCriteriaServiceAPI
                            {
                                isSortTypeASC = true,
                                limit = BookLimitTarjama,
                                pageIndex = i - 1,
                                isSortByUpdatedAt = true,
                                isSortTypeDESC = true,
                                last_update = SettingsUpdatedBookTarjama.setting_value,
                                categories = cat,
                                is_active = "1",
                                with_books_having_docs = 0,
                                lang = ""
                            }, true, type).Wait();

                    }
                }
            }
        }
        /// <summary>
        /// Example: progress value 4 with a limit of 10 shows 40 followed by the From text.
        /// </summary>
        private void worker_ProgressChangedBookTarjama(object sender, ProgressChangedEventArgs e)
        {
            if (workerBookTarjama.CancellationPending == true)
            {
                return;
            }
            progressBarBookTarjama.Value = e.ProgressPercentage;
            txtCurrentBookTarjama.Text = (e.ProgressPercentage * BookLimitTarjama) + " " + Properties.Resources.From;
        }
        /// <summary>
        /// Shows the Tarjama Total in every outcome and shows the Download icon again after a
        /// cancelled or failed run.
        /// </summary>
        private void worker_RunWorkerCompletedBookTarjama(object sender, RunWorkerCompletedEventArgs e)
        {
            iconDownloadedBookTarjama.FlowDirection = FlowDirection.LeftToRight;
            txtCurrentBookTarjama.Text = MetaBookTarjama.Total.ToString() + " " + Properties.Resources.From;
            // As for the commentaries, only a run that stored every page stamps the time.
            if (workerBookTarjama.CancellationPending == false && e.Error == null)
            {
                iconDownloadedBookTarjama.Kind = MaterialDesignThemes.Wpf.PackIconKind.CheckBold;
                SettingsUpdatedBookTarjama.setting_value = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en"));
                dbUser.Settings.Update(SettingsUpdatedBookTarjama);
                dbUser.SaveChanges();
            }
            else
            {
                iconDownloadedBookTarjama.Kind = MaterialDesignThemes.Wpf.PackIconKind.Download;
            }
        }
        private void btnDownloadBookInfoAloum_Click(object sender, RoutedEventArgs e)
        {
            // Aloum's type and category, handed to its worker in the tuple.
            type = 3;
            cat = "3";
            DownloadBookInfoAloum();
        }
        /// <summary>
        /// Same flow again for the Aloum group, with larger page sizes and the
        /// UpdatedDateBooksAloum row.
        /// </summary>
        private void DownloadBookInfoAloum()
        {
            // Example: with full update, a Total of 37 lowers the limit from 100 to 37. With the
            // incremental radio the limit is 10.
            BookLimitAloum = RdbFullUpdateInfo.IsChecked == true ? 100 : 10;
            if (
                iconDownloadedBookAloum.Kind == MaterialDesignThemes.Wpf.PackIconKind.Pause)
            {
                workerBookAloum.CancelAsync();
                iconDownloadedBookAloum.Kind = MaterialDesignThemes.Wpf.PackIconKind.Download;
            }
            else
            {
                if (workerBookAloum.IsBusy)
                {
                    workerBookAloum.CancelAsync();
                }
                SettingsUpdatedBookAloum = dbUser.Settings.Where(x => x.setting_name == "UpdatedDateBooksAloum").FirstOrDefault();
                SettingsUpdatedBookAloum.setting_value = RdbLastUpdateInfo.IsChecked == true ? SettingsUpdatedBookAloum.setting_value : null;
                BooksModelAPI firstPage = new BooksServiceAPI()
                    .GetBooksAsync<Books>(
                    new BookCriteriaServiceAPI
                    {
                        limit = BookLimitAloum,
                        pageIndex = 0,
                        isSortByUpdatedAt = true,
                        isSortTypeDESC = true,
                        last_update = SettingsUpdatedBookAloum.setting_value,
                        categories = cat,
                        is_active = "1",
                        with_books_having_docs = 0,
                        lang = ""
                    }).Result;
                if (firstPage == null)
                {
                    return;
                }
                // MetaBookAloum keeps this answer for the worker and the completed handler even
                // after another group's click replaces MetaBookAPI.
                MetaBookAPI = MetaBookAloum = firstPage.Meta;
                if (MetaBookAPI.Total == 0)
                {
                    BookLimitAloum = 1;
                }
                else if (BookLimitAloum > MetaBookAPI.Total)
                {
                    BookLimitAloum = MetaBookAPI.Total;
                }

                if (MetaBookAPI.Total == 0)
                {
                    txtTotalBooksAloum.Text = Properties.Resources.NoNewUpdate;
                    txtTotalBooksAloum.Foreground = new SolidColorBrush(Colors.Red);
                    return;
                }
                progressBarBookAloum.Minimum = MetaBookAPI.CurrentPage;
                progressBarBookAloum.Maximum = MetaBookAPI.LastPage;
                txtTotalBooksAloum.Text = MetaBookAPI.Total.ToString() + " " + Properties.Resources.Book;
                if (!workerBookAloum.IsBusy)
                {
                    workerBookAloum.RunWorkerAsync((cat, type));
                }
                iconDownloadedBookAloum.Kind = MaterialDesignThemes.Wpf.PackIconKind.Pause;
            }
        }
        /// <summary>
        /// Runs on a worker thread and follows the same page loop as the other two groups, using
        /// MetaBookAloum and BookLimitAloum.
        /// </summary>
        private void worker_DoWorkBookAloum(object sender, DoWorkEventArgs e)
        {
            // This run's category and type, as its button set them; a later click on another
            // group's button changes the fields, not these.
            var (cat, type) = ((string, int))e.Argument;
            if (workerBookAloum.CancellationPending == true)
            {
                return;
            }
            else
            {
                // Example: LastPage 0 gives a single request for page 0.
                for (int i = 1; i <= (MetaBookAloum.LastPage + 1); i++)
                {
                    (sender as BackgroundWorker).ReportProgress(i - 1);
                    if (workerBookAloum.CancellationPending == true)
                    {
                        return;
                    }
                    else
                    {
                        DownloadBooksCategoriesAuthorsInfo.FillElasticDataBooksAsync(
                            new BookCriteriaServiceAPI
                            {
                                isSortTypeASC = true,
                                limit = BookLimitAloum,
                                pageIndex = i - 1,
                                isSortByUpdatedAt = true,
                                isSortTypeDESC = true,
                                last_update = SettingsUpdatedBookAloum.setting_value,
                                categories = cat,
                                is_active = "1",
                                with_books_having_docs = 0,
                                lang = ""
                            }, true, type).Wait();

                    }
                }
            }
        }
        /// <summary>
        /// Example: progress value 2 with a limit of 10 shows 20 followed by the From text.
        /// </summary>
        private void worker_ProgressChangedBookAloum(object sender, ProgressChangedEventArgs e)
        {
            if (workerBookAloum.CancellationPending == true)
            {
                return;
            }
            progressBarBookAloum.Value = e.ProgressPercentage;
            txtCurrentBookAloum.Text = (e.ProgressPercentage * BookLimitAloum) + " " + Properties.Resources.From;
        }
        /// <summary>
        /// Shows the Aloum Total in every outcome and stores the new time only after a run that
        /// stored every page.
        /// </summary>
        private void worker_RunWorkerCompletedBookAloum(object sender, RunWorkerCompletedEventArgs e)
        {
            iconDownloadedBookAloum.FlowDirection = FlowDirection.LeftToRight;
            txtCurrentBookAloum.Text = MetaBookAloum.Total.ToString() + " " + Properties.Resources.From;
            // As for the commentaries, only a run that stored every page stamps the time.
            if (workerBookAloum.CancellationPending == false && e.Error == null)
            {
                iconDownloadedBookAloum.Kind = MaterialDesignThemes.Wpf.PackIconKind.CheckBold;
                SettingsUpdatedBookAloum.setting_value = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en"));
                dbUser.Settings.Update(SettingsUpdatedBookAloum);
                dbUser.SaveChanges();
            }
            else
            {
                iconDownloadedBookAloum.Kind = MaterialDesignThemes.Wpf.PackIconKind.Download;
            }
        }
        /// <summary>
        /// Stores "1" or "0" from the box's current state and saves at once. It does nothing until
        /// load has found the IsAutoUpdateInfo row, which happens after the one-second delay.
        /// </summary>
        private void ChkAutoUpdateInfo_Checked(object sender, RoutedEventArgs e)
        {
            if (SettingsAutoUpdate == null)
            { return; }
            // The stored value mirrors IsChecked, so the same handler records either state of the
            // box.
            SettingsAutoUpdate.setting_value = ChkAutoUpdateInfo.IsChecked == true ? "1": "0";
            dbUser.Settings.Update(SettingsAutoUpdate);
            dbUser.SaveChanges();
        }
    }
}
