namespace DownloadMP3
{
    public partial class Resource
    {
        public partial class Id { public const int MyWebview = 0x7f080000, relativelayout = 0x7f080001; }
        public partial class Layout { public const int activity_main = 0x7f0b0000; }
    }
}
