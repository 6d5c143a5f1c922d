/*
 * Shows a scrolling list of ListData rows (header or item, title, type, optional link and status).
 * AddItem appends a row and scrolls to it, resizing keeps the title column filling the spare
 * width, and clicking a row's link opens it through the shell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Diagnostics;

namespace SocialMonitor
{
    /// <summary>
    /// Interaction logic for TreeCtrl.xaml
    /// </summary>
    public partial class TreeCtrl : UserControl
    {
        public TreeCtrl()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            ltCtrl.Items.Clear();
        }

        public void AddItem(bool isheader, string title, string type, string link, string err, bool haserr)
        {
            ListData data = new ListData()
            {
                IsHeader = isheader,
                Title = title,
                Type = type,
                Link = link,
                HasLink = !string.IsNullOrEmpty(link),
                HasErrors = haserr,
            };

            // An explicit err text always wins. Otherwise only non-header rows without the error
            // flag get "ok", so headers and flagged rows with no text keep a null Status.
            if (!string.IsNullOrEmpty(err))
                data.Status = err;
            else if (!isheader && !haserr)
                data.Status = "ok";

            ltCtrl.Items.Add(data);
            ltCtrl.ScrollIntoView(data);
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The title column takes the width left after the type and status columns and 30 more;
            // for example, 600 − 100 − 80 − 30 = 390.
            TitleCol.Width = e.NewSize.Width - TypeCol.Width - StatusCol.Width - 30;
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink hyper = sender as Hyperlink;
            // Process.Start with a URL opens it in the system's default handler.
            Process.Start(hyper.NavigateUri.ToString());
        }
    }

    public class ListData
    {
        public bool IsHeader { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string Link { get; set; }
        public string Status { get; set; }
        public bool HasLink { get; set; }
        public bool HasErrors { get; set; }
    }
}
