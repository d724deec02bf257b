namespace AlneNex.Windows.Forms.Mobile
{
	/// <summary>
	/// Where a field's content sits inside its bounds.
	/// </summary>
	public enum ContentAlignmentEx
	{
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		Center,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight
	}
}
