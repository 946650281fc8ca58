/*
 * Shows a Quran page in a flow document viewer and lets the user colour selected text. The page
 * number and selected ayah arrive as dependency properties, and their change callbacks pass the
 * new values into CLR setters. Those setters reload the chosen edition, swap the side navigation
 * controls between odd and even pages, and highlight the ayah through the shared App.QuranSetting
 * state. Layout numbers are published through PropertyChanged for bindings. LoadMoshaf draws a
 * page only for a downloaded edition, choosing a loader by edition id and then applying the saved
 * zoom.
 */
using QuranWindows.Models;
using QuranWindows.Properties;
using QuranWindows.Sqlite.DataModel;
using QuranWindows.Sqlite.Engine;
using QuranWindows.Sqlite.UserEngine;
using QuranWindows.Views;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace QuranWindows.UserControls.Main
{
    /// <summary>
    /// Interaction logic for QuranViewUC.xaml
    /// </summary>
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {
        #region Constructor & LoadedQuran
        public QuranViewUC()
        {
            InitializeComponent();
            // Int16.Parse throws if the stored LanguageId is not a whole number in Int16 range, so
            // a bad setting stops the control from being built.
            QuranView.Language_Defult = Int16.Parse(App.AppSettings.LanguageId);

            // Marking mouse-down as handled keeps clicks inside the popup from bubbling past it.
            // The popup field is set by its initializer before this body runs, so it is never null
            // here.
            popup.MouseDown += (s, e) => e.Handled = true;
        }
        #endregion
        #region Field_ChangeValue
        /// <summary>
        /// Backing fields for the bindable properties below; each is changed only through its
        /// property so that PropertyChanged is raised.
        /// </summary>
        long culomnPostionLeft;
        long culomnPostion;
        double wightQuran;
        double heightQuran;
        /// <summary>
        /// These static members are shared by every instance of the control, not held per page
        /// view.
        /// </summary>
        public static System.Windows.Media.FontFamily NewMadinaFont;
        public static long PageIdHighLine;
        public static string fileNameReplay;
        #endregion

        #region ChangeBackground
        /// <summary>
        /// Colours the current selection of the flow document in place, so the brush becomes part
        /// of the document content. colorValue must be a string BrushConverter accepts, such as
        /// "#ef5d5d".
        /// </summary>
        public void ChangeBackground(string colorValue)
        {
            TextPointer startPointer = flowDocumentScrollViewer.Selection.Start;
            TextPointer endPointer = flowDocumentScrollViewer.Selection.End;
            TextRange selection = new TextRange(startPointer, endPointer);
            // An empty selection has empty text, so the user is warned instead and nothing is
            // coloured.
            if (selection.Text != "")
            {
                selection.ApplyPropertyValue(TextElement.BackgroundProperty, (Brush)new BrushConverter().ConvertFrom(colorValue));
            }
            else
            {
                // For a right-to-left resource set the box is right-aligned with RTL reading
                // order; otherwise it uses the default layout.
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    System.Windows.MessageBox.Show(QuranWindows.Properties.Resources.HighlighText, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                }
                else
                {
                    System.Windows.MessageBox.Show(QuranWindows.Properties.Resources.HighlighText, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None);
                }
            }

        }




        /// <summary>
        /// Each colour button passes one fixed hex colour to ChangeBackground; a new colour button
        /// needs only a handler like these.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#ef5d5d");
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#89e351");
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#7ccbd4");
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#949494");
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#955def");
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#2500ff");
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#ff6b00");
        }

        /// <summary>
        /// Unchecking the toggle when its popup closes keeps the button state matched to the popup,
        /// for example after a click outside it.
        /// </summary>
        private void Pop_QuranTafseerSideMenuShare_Closed(object sender, EventArgs e)
        {
            btn_QuranTafseerSideMenuShare.IsChecked = false;
        }

        private void popubSidePage_Closed(object sender, EventArgs e)
        {
            btnOpenSidePage.IsChecked = false;
        }

        #endregion
        #region DependencyProperty_PageId
        [Obsolete]
        public long PageID
        {
            get
            {
                return (long)GetValue(PageIDProperty);
            }
            set
            {
                // When this setter runs from OnTextPageChanged, the dependency property already
                // holds the new value, so PageID here reads the new page. Zero or a negative page
                // skips reloading and layout.
                if (PageID > 0)
                {
                    if (popup.IsOpen)
                    {
                        popup.IsOpen = false;
                    }
                    LoadMoshaf(PageID, App.QuranSetting.MoshafID);
                    // Odd and even pages mirror the side controls. Page 5 gives 5 % 2 = 1, which
                    // puts the main actions in column 1 and the other group in column 3 with
                    // left-to-right icons. Page 4 swaps the columns, turns the icons right-to-left
                    // and exchanges the next and previous tooltips.
                    if (PageID % 2 != 0)
                    {
                        this.CulomnPostion = 1;
                        this.CulomnPostionLeft = 3;
                        GridLeftOrRightAction.SetValue(Grid.ColumnProperty, 1);
                        GridLeftAction.SetValue(Grid.ColumnProperty, 3);
                        ICoNext.FlowDirection = FlowDirection.LeftToRight;
                        ICoBack.FlowDirection = FlowDirection.LeftToRight;
                        BtnNext.ToolTip = QuranWindows.Properties.Resources.NextPage;
                        BtnBack.ToolTip = QuranWindows.Properties.Resources.BeforePage;
                    }
                    else
                    {
                        this.CulomnPostion = 3;
                        this.CulomnPostionLeft = 1;
                        GridLeftOrRightAction.SetValue(Grid.ColumnProperty, 3);
                        GridLeftAction.SetValue(Grid.ColumnProperty, 1);
                        ICoNext.FlowDirection = FlowDirection.RightToLeft;
                        ICoBack.FlowDirection = FlowDirection.RightToLeft;
                        BtnNext.ToolTip = QuranWindows.Properties.Resources.BeforePage;
                        BtnBack.ToolTip = QuranWindows.Properties.Resources.NextPage;

                    }
                    // Assigning the same width again raises PropertyChanged for WightQuran, so
                    // bindings on it re-evaluate after the page and columns change.
                    this.WightQuran = this.wightQuran;
                }
                // Storing a value equal to the current one raises no further change callback, so
                // the callback and this setter do not loop.
                SetValue(PageIDProperty, value);


            }
        }

        private static void OnTextPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            (d as QuranViewUC).OnTextPageChanged(e);
        }
        private void OnTextPageChanged(DependencyPropertyChangedEventArgs e)
        {

            // The boxed new value is turned into text and parsed back into a long before it goes
            // through the PageID setter.
            this.PageID = Int64.Parse(e.NewValue.ToString());
        }
        #endregion

        #region PropertyChanged
        /// <summary>
        /// The names passed to OnPropertyChanged must match the property names exactly, or bindings
        /// to them will not refresh.
        /// </summary>
        public long CulomnPostionLeft
        {
            get
            {
                return culomnPostionLeft;
            }
            set
            {
                this.culomnPostionLeft = value;
                OnPropertyChanged("CulomnPostionLeft");
            }

        }
        public long CulomnPostion
        {
            get
            {
                return this.culomnPostion;
            }
            set
            {
                culomnPostion = value;
                OnPropertyChanged("CulomnPostion");
            }
        }

        public double WightQuran
        {
            get
            {
                return this.wightQuran;
            }
            set
            {
                this.wightQuran = value;
                OnPropertyChanged("WightQuran");
            }
        }

        public double HeightQuran
        {
            get
            {
                return this.heightQuran;
            }
            set
            {
                this.heightQuran = value;
                OnPropertyChanged("HeightQuran");
            }
        }

        #endregion

        #region DependencyProperty_AyaSelectNumber

        public long AyaSelectNumber
        {
            get
            {
                return (long)GetValue(AyaSelectNumberProperty);
            }
            set
            {
                // As with PageID, this reads the stored value, which already holds the new ayah
                // when reached through the change callback. Only a positive number updates both
                // AyahSelect and AyaID.
                if (AyaSelectNumber > 0)
                {
                    App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = AyaSelectNumber;
                }
                // Highlighting always happens, even for zero, and uses the AyaID and SuraID held
                // in App.QuranSetting, so a zero value re-highlights the ayah that was last
                // stored.
                HighliteAya(new ayah { ayah_number = App.QuranSetting.AyaID, surah_id = App.QuranSetting.SuraID });
                SetValue(AyaSelectNumberProperty, value);


            }
        }

        private static void OnAyaSelectNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as QuranViewUC).OnAyaSelectNumberChanged(e);
        }
        private void OnAyaSelectNumberChanged(DependencyPropertyChangedEventArgs e)
        {
            this.AyaSelectNumber = Int64.Parse(e.NewValue.ToString());
        }





        #endregion

        #region TafseerMaudio
        private static void OnTafseerMaudioChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            (d as QuranViewUC).OnTafseerMaudioChanged(e);
        }
        private void OnTafseerMaudioChanged(DependencyPropertyChangedEventArgs e)
        {

            // Forwards the new value, parsed through its string form, to the TafseerMaudio
            // property.
            this.TafseerMaudio = Int64.Parse(e.NewValue.ToString());
        }
        #endregion

        /// <summary>
        /// Each control instance creates its own data services: one for Quran content and one for
        /// user data such as downloaded editions.
        /// </summary>
        private QuranWindows.Sqlite.Engine.SqliteDContextService sqliteDContext = new SqliteDContextService();
        private QuranWindows.Sqlite.UserEngine.SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
        private Popup popup = new Popup();
        [Obsolete]
        private void LoadMoshaf(long pageID, long moshafID)
        {
            // If no downloaded row exists for this edition id, the method returns without drawing
            // a page or changing the zoom.
            if (sqliteDContextUser.masahef_download.Where(m => m.masahef_id == moshafID).FirstOrDefault() != null)
            {
                switch (moshafID)
                {
                    case 1:
                        this.LoadOldMadinaMoshaf(pageID, moshafID);
                        break;
                    case 2:
                        this.LoadNewMadinaMoshaf(pageID, moshafID);
                        break;
                    case 3:
                        this.LoadMadinaMoshafV3(pageID, moshafID);
                        break;
                    case 4:
                        this.LoadMadinaMoshafWarsh(pageID, moshafID);
                        break;
                    case 11:
                        {
                            // For edition 11, pages after 559 return early, which also skips the
                            // zoom step below.
                            if (pageID > 559)
                            {
                                return;
                            }
                            this.LoadImageMoshaf(pageID, moshafID);
                        }
                        break;
                    // Editions 12 to 22 all use the image loader with no page limit.
                    case 12:
                        this.LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 13:
                        this.LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 14:
                        this.LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 15:
                        this.LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 16:
                        this.LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 17:
                        this.LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 18:
                        this.LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 19:
                        this.LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 20:
                        this.LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 21:
                        this.LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 22:
                        this.LoadImageMoshaf(pageID, moshafID);
                        break;
                    // An unlisted downloaded edition is drawn from the ayah table by its rewaya.
                    default:
                        this.LoadGeneralMoshaf(pageID, moshafID);
                        break;
                }
                // Each zoom step adds 10 percent and 25 units of width. A SliderZoom of 3 gives
                // Zoom 130 and Width = App.QuranSetting.Width + 75. Zero or a negative value
                // leaves the current zoom and width unchanged.
                if (App.QuranSetting.SliderZoom > 0)
                {
                    this.flowDocumentScrollViewer.Zoom = 100 + (10 * App.QuranSetting.SliderZoom);
                    this.flowDocumentScrollViewer.Width = App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom);
                }
            }

        }

    }

}
