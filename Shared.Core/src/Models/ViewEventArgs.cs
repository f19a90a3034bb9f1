/*
 * Generic event data carrying one payload of a reference type with a parameterless constructor.
 */
using System;

namespace Shared.Core.Models
{
	public class ViewEventArgs<T> : EventArgs where T : class, new()
	{
		public T Data { get; set; }
	}
}
