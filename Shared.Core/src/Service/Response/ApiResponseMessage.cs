/*
 * Generic response envelope: a status block with a success flag, messages, a new URL and numeric
 * status codes, wrapped around a typed Data payload.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Shared.Core.Service.Response
{
	public class ApiResponseMessage<T>
	{
		public ApiResponseStatus Status { get; set; }

		public T Data { get; set; }
	}

	public class ApiResponseStatus
	{
		public bool Success { get; set; }

		public List<Models.EventMessage> Messages { get; set; }

		public string NewUrl { get; set; }

		public int Status { get; set; }

		public int MaintenanceStatus { get; set; }
	}
}
