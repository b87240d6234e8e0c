using System;

namespace MoveGraphLibrary{

	/// <summary>
	/// Allowed range of a rectangle's width and height. Equal minimum and maximum fix that size.
	/// </summary>
	public class RectRange{

		float minWidth, maxWidth, minHeight, maxHeight;

		public RectRange(float minWidth, float maxWidth, float minHeight, float maxHeight){
			this.minWidth = minWidth;
			this.maxWidth = maxWidth;
			this.minHeight = minHeight;
			this.maxHeight = maxHeight;
		}

		public float MinWidth{ get{ return minWidth; } }
		public float MaxWidth{ get{ return maxWidth; } }
		public float MinHeight{ get{ return minHeight; } }
		public float MaxHeight{ get{ return maxHeight; } }

		/// <summary>
		/// The resizing the range allows: Any when both sizes may change, WE for width only, NS
		/// for height only, None when both are fixed.
		/// </summary>
		public Resizing Resizing{
			get{
				bool bWidth = minWidth < maxWidth;
				bool bHeight = minHeight < maxHeight;
				if (bWidth && bHeight)
					return Resizing.Any;
				if (bWidth)
					return Resizing.WE;
				return bHeight ? Resizing.NS : Resizing.None;
			}
		}
	}
}
