namespace SevenZip {
	/// <summary>
	/// Provides the fields that represent properties idenitifiers for setting a compressing coder.
	/// </summary>
	public interface ISetCoderProperties {
		/// <summary>
		/// Sets coder properties.
		/// </summary>
		/// <param name="propIDs">
		/// propID array.
		/// </param>
		/// <param name="properties">
		/// PropVariant array.
		/// </param>
		void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
	}
}
