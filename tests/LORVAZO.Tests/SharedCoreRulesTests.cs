using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Common;
using Shared.Core.Services;
using Xunit;

namespace LORVAZO.Tests
{
	public class SharedCoreRulesTests
	{
		// ISession answering only the REST call, remembering the URL and method it was given.
		public class RecordingSession : DispatchProxy
		{
			internal string Action;
			internal object Method;

			protected override object Invoke(MethodInfo targetMethod, object[] args)
			{
				if (targetMethod.Name != nameof(ISession.SendRestApiRequestAsync))
					throw new NotSupportedException(targetMethod.Name);
				Action = (string)args[0];
				Method = args[1];
				// Empty results are enough, because the test checks only what was sent.
				return Task.FromResult(Tuple.Create(new MobileResponse(), new Pager<ReturnItem>()));
			}
		}

		[Fact]
		public async Task ListPagingIsSentAsTheGetQueryString()
		{
			var session = DispatchProxy.Create<ISession, RecordingSession>();

			await new ReturnItemsService(session).GetItemsListAsync(new DetailedPagerInfo { Skip = 30, Take = 15, GetCounts = true });

			var recorded = (RecordingSession)(object)session;
			Assert.Equal(HttpMethod.Get, recorded.Method);
			var parts = recorded.Action.Split('?');
			Assert.Equal("/api/returns/returnedItems", parts[0]);
			// ToDictionary throws on a repeated name, so a duplicated query parameter fails here.
			var query = parts[1].Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
			// Page and PageSize are sent as 0 alongside Skip and Take. Dictionary equality ignores
			// order, so only names and values count.
			Assert.Equal(new Dictionary<string, string> { ["Page"] = "0", ["PageSize"] = "0", ["GetCounts"] = "true", ["Skip"] = "30", ["Take"] = "15" }, query);
		}
	}
}
