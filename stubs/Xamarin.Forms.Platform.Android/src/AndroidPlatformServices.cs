// Stand-in for Xamarin.Forms.Platform.Android (the Android renderer of Xamarin.Forms): Forms'
// IPlatformServices over the Mono.Android stand-in (main looper, timers, intents, app files). Not the real library.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	internal class AndroidPlatformServices : IPlatformServices
	{
		static readonly HttpClient s_client = new HttpClient();
		readonly Context _context;

		public AndroidPlatformServices(Context context)
		{
			_context = context;
		}

		public bool IsInvokeRequired => Looper.MyLooper() != Looper.MainLooper;

		public string RuntimePlatform => Device.Android;

		/// <summary>
		/// This stub always reports Light, whereas the real services report Dark when the device is
		/// in night mode.
		/// </summary>
		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public void BeginInvokeOnMainThread(Action action)
		{
			new Handler(Looper.MainLooper).Post(action);
		}

		public Ticker CreateTicker() => new AndroidTicker();

		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

		public string GetHash(string input) => GetMD5Hash(input);

		public string GetMD5Hash(string input)
		{
			using (var md5 = MD5.Create())
			{
				var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
				var sb = new StringBuilder(hash.Length * 2);
				foreach (var b in hash)
					sb.Append(b.ToString("x2"));
				return sb.ToString();
			}
		}

		// Android's text sizes in sp (the platform's text appearances), for the sizes asked here: Forms'
		// default and the system styles' (ResourcesProvider). The app gives its font sizes in numbers.
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			// Here targetElementType and useOldSizes are ignored, and sizes such as Micro or Title
			// throw, whereas the real services return a size for each NamedSize.
			switch (size)
			{
				case NamedSize.Default:
					return 14;
				case NamedSize.Small:
					return 12;
				case NamedSize.Medium:
					return 16;
				case NamedSize.Large:
					return 22;
				default:
					throw new ArgumentOutOfRangeException(nameof(size));
			}
		}

		public Color GetNamedColor(string name) => Color.Default;

		public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
		{
			var response = await s_client.GetAsync(uri, cancellationToken).ConfigureAwait(false);
			if (!response.IsSuccessStatusCode)
				return null;
			return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
		}

		public IIsolatedStorageFile GetUserStoreForApplication() => new AppFilesStorage(_context.FilesDir.AbsolutePath);

		public void OpenUriAction(Uri uri)
		{
			var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri.ToString()));
			intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
			_context.StartActivity(intent);
		}

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			var handler = new Handler(Looper.MainLooper);
			var delay = (long)interval.TotalMilliseconds;
			Action tick = null;
			tick = () =>
			{
				if (callback())
					handler.PostDelayed(tick, delay);
			};
			handler.PostDelayed(tick, delay);
		}

		public void QuitApplication()
		{
			(_context as Activity)?.Finish();
		}

		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
		{
			// The size is estimated from the text by NativeMeasure, whereas the real library
			// measures the view through its Android renderer.
			return NativeMeasure.Measure(view, widthConstraint, heightConstraint);
		}

		class AppFilesStorage : IIsolatedStorageFile
		{
			readonly string _root;

			public AppFilesStorage(string root)
			{
				_root = root;
			}

			string PathOf(string path) => Path.Combine(_root, path);

			public Task CreateDirectoryAsync(string path)
			{
				Directory.CreateDirectory(PathOf(path));
				return Task.CompletedTask;
			}

			public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(PathOf(path)));

			public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(PathOf(path)));

			public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(PathOf(path))));

			public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

			public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
			{
				Stream stream = new FileStream(PathOf(path), mode, access, share);
				return Task.FromResult(stream);
			}
		}
	}

	/// <summary>
	/// Forms' animation ticker, signalled every 16 ms on the main looper while animations run.
	/// </summary>
	internal class AndroidTicker : Ticker
	{
		Timer _timer;

		protected override void EnableTimer()
		{
			var handler = new Handler(Looper.MainLooper);
			_timer = new Timer(_ => handler.Post(() => SendSignals()), null, 16, 16);
		}

		protected override void DisableTimer()
		{
			_timer?.Dispose();
			_timer = null;
		}
	}

	internal class AndroidDeviceInfo : DeviceInfo
	{
		readonly global::Android.Util.DisplayMetrics _metrics = global::Android.Content.Res.Resources.System.DisplayMetrics;

		public AndroidDeviceInfo()
		{
			CurrentOrientation = _metrics.WidthPixels > _metrics.HeightPixels ? Internals.DeviceOrientation.Landscape : Internals.DeviceOrientation.Portrait;
		}

		public override Size PixelScreenSize => new Size(_metrics.WidthPixels, _metrics.HeightPixels);

		public override Size ScaledScreenSize => new Size(_metrics.WidthPixels / _metrics.Density, _metrics.HeightPixels / _metrics.Density);

		public override double ScalingFactor => _metrics.Density;
	}
}
