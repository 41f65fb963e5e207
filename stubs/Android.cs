// Stand-in for the Android device and the Mono.Android members that MainActivity calls; it starts as the launcher.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Uri = Android.Net.Uri;

var activity = (Activity)Activator.CreateInstance(typeof(Activity).Assembly.GetTypes()
    .First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
activity.Create();
var web = activity.Views.Values.OfType<WebView>().First();
while (Console.ReadLine() is { } line)
    switch (line.Split(' '))
    {
        case ["loaded"]: web.Client.OnPageFinished(web, web.Url); break;
        case ["error"]: web.Client.OnReceivedError(web, ClientError.HostLookup, "Host not found", web.Url); break;
        case ["button"]: AlertDialog.Shown?.Handler(AlertDialog.Shown, new()); break;
        case ["tap", var url]: if (!web.Client.ShouldOverrideUrlLoading(web, url)) web.LoadUrl(url); break;
        case ["download", var url]: web.OnDownload(url); break;
        case ["back"]: activity.OnBackPressed(); break;
    }

namespace Android.App
{
    public class ActivityAttribute : Attribute { public string Label, Theme, Icon; public bool MainLauncher; }
    public class Activity : Context
    {
        internal Dictionary<int, View> Views = [];
        protected virtual void OnCreate(OS.Bundle savedInstanceState) { }
        /// <summary>
        /// The layout ID is ignored in this stub, unlike Android, which inflates the layout and
        /// builds its view tree.
        /// </summary>
        public void SetContentView(int layoutId) { }
        /// <summary>
        /// A missing ID creates, stores and returns a new view in this stub, unlike Android, which
        /// returns null for an ID that is not in the content view.
        /// </summary>
        public T FindViewById<T>(int id) where T : View, new() => (T)(Views.TryGetValue(id, out var view) ? view : Views[id] = new T());
        public Context ApplicationContext => this;
        public virtual void OnBackPressed() => Finish();
        public void Finish() => Console.WriteLine("Activity finished");
        internal void Create() => OnCreate(null);
    }
    public static class Application { public static Context Context { get; } = new(); }
    public class AlertDialog
    {
        internal static AlertDialog Shown;
        string message, button;
        internal EventHandler<DialogClickEventArgs> Handler;
        public class Builder { public Builder(Context context) { } public AlertDialog Create() => new(); }
        public void SetMessage(string message) => this.message = message;
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => (button, Handler) = (text, handler);
        public void Show() { Shown = this; Console.WriteLine($"Dialog: {message} [{button}]"); }
    }
    public enum DownloadVisibility { VisibleNotifyCompleted }
    public class DownloadManager
    {
        public class Request(Uri uri)
        {
            internal Uri Uri = uri;
            internal string Path;
            public void AllowScanningByMediaScanner() { }
            public void SetNotificationVisibility(DownloadVisibility visibility) { }
            public void SetDestinationInExternalPublicDir(string directory, string subPath) => Path = directory + "/" + subPath;
        }
        /// <summary>
        /// In this stub, Enqueue only prints and returns nothing, unlike Android, where it queues
        /// the download and returns its ID.
        /// </summary>
        public void Enqueue(Request request) => Console.WriteLine($"Download {request.Uri} -> {request.Path}");
    }
}
namespace Android.Content
{
    public class Context
    {
        public const string DownloadService = "download";
        /// <summary>
        /// The service name is ignored in this stub, so a new DownloadManager comes back for any
        /// name, unlike Android, which returns the service that matches the name.
        /// </summary>
        public object GetSystemService(string name) => new App.DownloadManager();
        public void StartActivity(Intent intent) { }
    }
    public class Intent { public const string ActionView = "android.intent.action.VIEW"; public Intent(string action, Uri uri) { } public void AddFlags(ActivityFlags flags) { } }
    public enum ActivityFlags { NewTask }
    public class DialogClickEventArgs : EventArgs { }
}
namespace Android.Content.PM { }
namespace Android.Graphics { public class Bitmap { } }
namespace Android.Media { }
namespace Android.Net { public class Uri(string text) { public static Uri Parse(string text) => new(text); public override string ToString() => text; } }
namespace Android.OS { public class Bundle { } public static class Environment { public const string DirectoryDownloads = "Download"; } }
namespace Android.Runtime { public class GeneratedEnumAttribute : Attribute { } }
namespace Android.Views
{
    public enum ViewStates { Gone }
    public enum LayerType { Hardware }
    public class View
    {
        public ViewStates Visibility { set => Console.WriteLine($"{GetType().Name} {value}"); }
        public void SetLayerType(LayerType type, object paint) { }
    }
}
namespace Android.Webkit
{
    public class WebView : View
    {
        readonly List<string> pages = [];
        internal WebViewClient Client;
        internal string Url => pages[^1];
        public WebSettings Settings { get; } = new();
        public event EventHandler<DownloadEventArgs> Download;
        public void SetWebViewClient(WebViewClient client) => Client = client;
        public void LoadUrl(string url) { pages.Add(url); Console.WriteLine("WebView " + url); }
        public bool CanGoBack() => pages.Count > 1;
        public void GoBack() { pages.RemoveAt(pages.Count - 1); Console.WriteLine("WebView " + Url); }
        internal void OnDownload(string url) => Download?.Invoke(this, new() { Url = url });
    }
    public class WebSettings
    {
        public enum PluginState { On } public enum RenderPriority { High } public enum TextSize { Normal }
        public bool JavaScriptEnabled, PluginsEnabled, LoadWithOverviewMode, DomStorageEnabled, UseWideViewPort;
        public void SetPluginState(PluginState state) { }
        public void SetRenderPriority(RenderPriority priority) { }
        public void SetTextSize(TextSize size) { }
    }
    public class WebViewClient
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
    }
    public class WebChromeClient { }
    public class DownloadEventArgs : EventArgs { public string Url { get; init; } }
    public enum ClientError { HostLookup }
}
namespace Android.Widget
{
    public class RelativeLayout : View { }
    public enum ToastLength { Long }
    public class Toast(string text)
    {
        public static Toast MakeText(Context context, string text, ToastLength duration) => new(text);
        public void Show() => Console.WriteLine("Toast: " + text);
    }
}
