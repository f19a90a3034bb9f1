/*
 * Filter descriptors: an operator with up to two string operands, and a date variant that adds a
 * preset range name and two date strings. All values are plain strings, so any parsing happens
 * where they are consumed.
 */
using System;

namespace Shared.Core.Models.Common
{
    public class PagerFilter
    {
        public String Operator { get; set; }
        public String Value1 { get; set; }
        public String Value2 { get; set; }
    }

    public class DatePagerFilter : PagerFilter
    {
        public String PresetDateRange { get; set; }
        public String Date1 { get; set; }
        public String Date2 { get; set; }
    }
}
