namespace Spine {
	/// <summary>Determines how keyed values are mixed with setup pose values.</summary>
	public enum MixPose {
		/// <summary>The timeline allow a pose, such as an attachment or draw order, to return to the setup pose value after the beginning of the animation has been played.</summary>
		Setup,
		/// <summary>The timeline does not allow the pose to return to the setup pose value.</summary>
		Current,
		/// <summary>The timeline does not allow the pose to return to the setup value, but does not need to be partway between setup and the current pose.</summary>
		CurrentLayered
	}

	/// <summary>Indicates whether a timeline is entering or leaving the pose.</summary>
	public enum MixDirection { In, Out }
}
