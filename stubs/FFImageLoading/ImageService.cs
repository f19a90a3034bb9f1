// Stand-in for the Xamarin.FFImageLoading package (not served here): an in-memory image cache keyed by
// cache key, with the members Shared.Core calls. Not the real library.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using FFImageLoading.Cache;

namespace FFImageLoading
{
	public class ImageService
	{
		public static ImageService Instance { get; } = new ImageService();

		private readonly ConcurrentDictionary<string, byte[]> _cache = new ConcurrentDictionary<string, byte[]>();

		internal bool TryGet(string key, out byte[] data) => _cache.TryGetValue(key, out data);

		internal void Add(string key, byte[] data) => _cache[key] = data;

		/// <summary>
		/// Drops the entry under key; removeSimilar is not handled (the callers pass false).
		/// </summary>
		public Task InvalidateCacheEntryAsync(string key, CacheType cacheType, bool removeSimilar = false)
		{
			if (key != null)
			{
				_cache.TryRemove(key, out _);
			}
			return Task.CompletedTask;
		}
	}
}

namespace FFImageLoading.Cache
{
	public enum CacheType
	{
		All
	}
}

namespace FFImageLoading.Work
{
	public class ImageInformation
	{
		public int OriginalWidth { get; internal set; }
		public int OriginalHeight { get; internal set; }
	}

	public enum LoadingResult
	{
		MemoryCache,
		DiskCache,
		Stream
	}
}

namespace FFImageLoading.Args
{
	public class SuccessEventArgs : EventArgs
	{
		public SuccessEventArgs(Work.ImageInformation imageInformation, Work.LoadingResult loadingResult)
		{
			ImageInformation = imageInformation;
			LoadingResult = loadingResult;
		}

		public Work.ImageInformation ImageInformation { get; }

		public Work.LoadingResult LoadingResult { get; }
	}
}
