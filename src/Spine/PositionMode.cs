namespace Spine {

	/// <summary>
	/// Fixed is 0 here but 1 in SpacingMode, so never cast between the two enums.
	/// </summary>
	public enum PositionMode { Fixed, Percent }

	public enum SpacingMode { Length, Fixed, Percent }

	/// <summary>Controls how a path constraint transforms the bone rotation.</summary>
	public enum RotateMode { Tangent, Chain, ChainScale }
}
