using Microsoft.Web.WebView2.Wpf;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using QuranWindows.Views;

namespace QuranWindows.Views
{
    /// <summary>
    /// A menu page of a title and a text from the resources: FQSAppUC, Update and the settings
    /// namespace's NewsUC, PrivacyUC and TermsAndConditionsUC differ only in which.
    /// </summary>
    public class TextPageUC : UserControl
    {
        public TextPageUC(string title, string text)
        {
            Content = new ScrollViewer
            {
                Content = new StackPanel
                {
                    Margin = new Thickness(20),
                    Children =
                    {
                        new TextBlock { Text = title, FontSize = 22, FontWeight = FontWeights.Bold },
                        new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 10, 0, 0) }
                    }
                }
            };
        }
    }

    public class FQSAppUC : TextPageUC { public FQSAppUC() : base(Properties.Resources.FQsAsks, Properties.Resources.FQsText) { } }

    /// <summary>The version running, as the menu shows it (major.minor.build).</summary>
    public class Update : TextPageUC { public Update() : base(Properties.Resources.UpdateProgram, Properties.Resources.VersionNumberNow + ": " + Assembly.GetEntryAssembly().GetName().Version.ToString(3)) { } }

    /// <summary>
    /// A menu page that shows a web address. Each page keeps its view in its own static
    /// WebView2Code, which the menu points elsewhere while another page shows, to quiet it.
    /// </summary>
    public class WebPageUC : UserControl
    {
        protected readonly WebView2 View;

        public WebPageUC(string address)
        {
            View = new WebView2 { Source = new Uri(address) };
            Content = View;
        }
    }

    public class HelpAppUC : WebPageUC { public static WebView2 WebView2Code; public HelpAppUC() : base("https://www.example.com/help") { WebView2Code = View; } }

    public class About : WebPageUC { public static WebView2 WebView2Code; public About() : base("https://www.example.com/about") { WebView2Code = View; } }

    public class liveBrodcast : WebPageUC { public static WebView2 WebView2Code; public liveBrodcast() : base("https://www.example.com/live") { WebView2Code = View; } }
}

namespace QuranWindows.UserControls.Settings
{
    public class NewsUC : TextPageUC { public NewsUC() : base(Properties.Resources.News, Properties.Resources.NewsText) { } }

    public class PrivacyUC : TextPageUC { public PrivacyUC() : base(Properties.Resources.privacy, Properties.Resources.PrivacyText) { } }

    public class TermsAndConditionsUC : TextPageUC { public TermsAndConditionsUC() : base(Properties.Resources.TermsAndConditions, Properties.Resources.TermsText) { } }
}
