/*
 * A message with a numeric Code, a Type string and its text.
 */
using System;

namespace Shared.Core.Models
{
    public class EventMessage
    {
        public int Code { get; set; }
        public string Type { get; set; }
        public string Message { get; set; }
    }
}
