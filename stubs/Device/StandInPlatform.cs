// Stand-in for the phone's platform layer (what Xamarin.Forms.Platform.Android installs), not a
// real platform: the Forms services that the app's code calls, answered on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FENTEVEX.StandIn
{
    public sealed class StandInPlatform : IPlatformServices
    {
        readonly UiLoop loop;

        public StandInPlatform(UiLoop loop)
        {
            this.loop = loop;
        }

        public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            loop.Post(_ => action(), null);
        }

        public Ticker CreateTicker()
        {
            return new StandInTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// A label's text is half its font size wide a character and wraps at the width it is
        /// given; every other view has no size of its own.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            if (!(view is Label label) || string.IsNullOrEmpty(label.Text))
                return new SizeRequest(Size.Zero);
            var width = label.Text.Length * label.FontSize / 2;
            var lines = widthConstraint > 0 && widthConstraint < width ? Math.Ceiling(width / widthConstraint) : 1;
            return new SizeRequest(new Size(Math.Min(width, widthConstraint), lines * label.FontSize * 1.2));
        }

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => new StandInStorage();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();
    }

    /// <summary>
    /// A ticker with the system's animations off, so that Forms finishes every animation at once.
    /// </summary>
    sealed class StandInTicker : Ticker
    {
        public override bool SystemEnabled => false;

        protected override void EnableTimer()
        {
        }

        protected override void DisableTimer()
        {
        }
    }

    /// <summary>
    /// The app's storage, in memory: Forms' image cache makes its folder there, and no file is
    /// stored, since the stand-in renderer loads no image.
    /// </summary>
    sealed class StandInStorage : IIsolatedStorageFile
    {
        readonly HashSet<string> directories = new HashSet<string>();

        public Task CreateDirectoryAsync(string path)
        {
            directories.Add(path);
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(directories.Contains(path));

        public Task<bool> GetFileExistsAsync(string path) => throw new NotSupportedException();

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotSupportedException();
    }

    /// <summary>
    /// The phone's screen, in the units that Forms lays out in.
    /// </summary>
    sealed class StandInDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => ScaledScreenSize;

        public override Size ScaledScreenSize => Renderer.Screen;

        public override double ScalingFactor => 1;
    }

    sealed class StandInSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }
}
