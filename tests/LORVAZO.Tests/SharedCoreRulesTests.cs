/*
 * Checks that each paged list service sends its paging as a GET query string. A DispatchProxy
 * stands in for ISession, records the action and method given to SendRestApiRequestAsync, and
 * answers with a completed task. The theory then splits the recorded action at '?' and compares
 * the route and query pairs.
 */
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
				// Any other ISession member throws, so a service that calls anything else fails
				// the test.
				if (targetMethod.Name != nameof(ISession.SendRestApiRequestAsync))
					throw new NotSupportedException(targetMethod.Name);
				Action = (string)args[0];
				Method = args[1];
				// The T of the returned Task<T> is built through a constructor taking a
				// MobileResponse and one more argument, passed null.
				var result = targetMethod.ReturnType.GetGenericArguments()[0];
				return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result).Invoke(null, new[] { Activator.CreateInstance(result, new MobileResponse(), null) });
			}
		}

		public static TheoryData<string, Func<ISession, DetailedPagerInfo, Task>> Lists => new()
		{
			{ "/api/returns/returnedItems", (session, pager) => new ReturnItemsService(session).GetItemsListAsync(pager) },
			{ "/api/pospay/decisionItems", (session, pager) => new PosPayDecisionItemsService(session, null).GetItemsListAsync(pager) },
			{ "/api/achpospay/decisionItems", (session, pager) => new AchPosPayDecisionItemsService(session, null).GetItemsListAsync(pager) },
			{ "/api/remotedeposit/deposit/list", (session, pager) => new CheckDepositService(session, null).GetItemsListAsync(pager) },
		};

		[Theory]
		[MemberData(nameof(Lists))]
		public async Task ListPagingIsSentAsTheGetQueryString(string route, Func<ISession, DetailedPagerInfo, Task> getItemsList)
		{
			var session = DispatchProxy.Create<ISession, RecordingSession>();

			await getItemsList(session, new DetailedPagerInfo { Skip = 30, Take = 15, GetCounts = true });

			// The proxy object is both ISession and RecordingSession, so the cast goes through
			// object.
			var recorded = (RecordingSession)(object)session;
			Assert.Equal(HttpMethod.Get, recorded.Method);
			var parts = recorded.Action.Split('?');
			Assert.Equal(route, parts[0]);
			// ToDictionary throws if a key repeats.
			var query = parts[1].Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
			// Skip and Take go out as given, while Page and PageSize are expected as 0.
			Assert.Equal(new Dictionary<string, string> { ["Page"] = "0", ["PageSize"] = "0", ["GetCounts"] = "true", ["Skip"] = "30", ["Take"] = "15" }, query);
		}
	}
}
