namespace Spine {

	/// <summary>
	/// Blend mode for drawing an image.</summary>
	public enum BlendMode {
		/// <summary>
		/// Color = source * source alpha + dest * (1 - source alpha).
		/// Source color and alpha should have <em>not</em> been premultiplied.
		/// <para>
		/// Other blend modes use this same formula, but with the source color and alpha changed.</para>
		/// </summary>
		Normal,
		/// <summary>
		/// Color = source * dest alpha + dest. Source color and alpha should have been premultiplied.</summary>
		Additive,
		/// <summary>
		/// Color = source * dest.</summary>
		Multiply,
		/// <summary>
		/// Color = source + (1 - source) * dest.</summary>
		Screen
	}
}
