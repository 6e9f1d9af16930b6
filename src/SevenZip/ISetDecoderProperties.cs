namespace SevenZip {
	/// <summary>
	/// Provides the fields that represent properties idenitifiers for setting a decompressing coder.
	/// </summary>
	public interface ISetDecoderProperties {
		/// <summary>
		/// Sets decoder properties from buffer.
		/// </summary>
		/// <param name="properties">
		/// Input buffer.
		/// </param>
		void SetDecoderProperties(byte[] properties);
	}
}
