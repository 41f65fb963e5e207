/*
 * Shows a full-screen WebView on a fixed start page and hands any download the page starts to the
 * system DownloadManager, which saves it in the public Downloads folder. The WebView, the overlay
 * layout and one alert dialog sit in static fields so the nested client can reach them. When a
 * page finishes loading, the overlay is hidden; a load error shows a retry dialog that reloads the
 * start page. OnCreate must run before any client callback, since it assigns those fields.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Media;
using Android.Content.PM;
using System.Web;
using Android.Net;

namespace DownloadMP3
{
    [Activity(Label = "MP3 Downloader", Theme = "@android:style/Theme.NoTitleBar", MainLauncher = true, Icon = "@mipmap/iconn")]
    public class MainActivity : Activity
    {
        public static WebView webView;
        private static string[] words;
        public static RelativeLayout relativeLayout;
        public static AlertDialog dlgAlert;
        private MainActivity mActivity;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_main);
            webView = FindViewById<WebView>(Resource.Id.MyWebview);
            relativeLayout = FindViewById<RelativeLayout>(Resource.Id.relativelayout);
           webView.Settings.JavaScriptEnabled = true;
            webView.Settings.SetPluginState(WebSettings.PluginState.On);
            webView.Settings.PluginsEnabled = true;
            webView.Settings.LoadWithOverviewMode = true;
            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            webView.Settings.DomStorageEnabled = true;
            webView.Settings.UseWideViewPort = true;
            webView.SetLayerType(LayerType.Hardware, null);
            webView.SetWebViewClient(new MyWebViewClient());
            webView.Download += WebView_Download;
            webView.Settings.SetTextSize(WebSettings.TextSize.Normal);
            webView.LoadUrl("http://freemp3-downloader.com");
            // One dialog is built here and reused; each error sets its message and button again
            // before showing it.
            dlgAlert = new AlertDialog.Builder(this).Create();
        }
        public void WebView_Download(object sender, DownloadEventArgs e)
        {
            System.Console.WriteLine(e.Url);
            // The song name is taken from the URL's path segments: index 7, or the last segment
            // when there are fewer.
            words = e.Url.Split('/');
            string song = words[Math.Min(7, words.Length - 1)];
            System.Console.WriteLine(song);
            // Decoding can turn %2F into '/', so GetFileName keeps only the text after the last
            // separator, "Song A.mp3" in the example above.
            string fileName = System.IO.Path.GetFileName(HttpUtility.UrlDecode(song));
            var request = new DownloadManager.Request(Android.Net.Uri.Parse(e.Url));
            request.AllowScanningByMediaScanner();
            request.SetNotificationVisibility(Android.App.DownloadVisibility.VisibleNotifyCompleted);
            // A fixed suffix is appended after the decoded name, so any extension the name already
            // had is kept in front of it.
            request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, fileName+"unduh-lagu.top.mp3");
            var manager = (DownloadManager)GetSystemService(Android.Content.Context.DownloadService);
            manager.Enqueue(request);
            // The toast shows the decoded segment, not the final file name with its suffix.
            Toast.MakeText(this.ApplicationContext, "Downloading " + HttpUtility.UrlDecode(song) + "...", ToastLength.Long).Show();
        }

        public override void OnBackPressed()
        {
            // Back walks the WebView history first and only closes the activity when there is no
            // earlier page.
            if (webView.CanGoBack())
            {
                webView.GoBack();
            }
            else
            {
                Finish();
            }
        }
        private class HybridWebViewClient : WebChromeClient
        {
            public bool ShouldOverrideUrlLoading(WebView webView, string url)
            {
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                intent.AddFlags(ActivityFlags.NewTask);
                if (url.Contains("@download"))
                {
                    Application.Context.StartActivity(intent);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public class MyWebViewClient : WebViewClient
        {
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                if (url.Contains("@download"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
            }
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
                // The overlay is hidden after the first page finishes and nothing here shows it
                // again.
                relativeLayout.Visibility = ViewStates.Gone;
            }
            public override void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
            {
                base.OnReceivedError(view, errorCode, description, failingUrl);
                dlgAlert.SetMessage("Check Your Internet Connection...");
                dlgAlert.SetButton("Try Again", TryAgainButton_Click);
                dlgAlert.Show();
            }
            private void TryAgainButton_Click(object sender, DialogClickEventArgs e)
            {
                // Retrying reloads the fixed start page, not the URL that failed.
                webView.LoadUrl("http://freemp3-downloader.com");
            }
        }
    }

}
