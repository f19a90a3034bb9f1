/*
 * An image tied to an item by key, described by color, face and type enums, with its content held
 * as a string in Data.
 */
using System;
using Shared.Core.Models.Enums;

namespace Shared.Core.Models
{
	public class ItemImage : BaseModel
    {
        public string ItemKey { get; set; }
        public ImageColor Color { get; set; }
        public ImageFace Face { get; set; }
        public ImageType Type { get; set; }
        public string Data { get; set; }
    }
}
