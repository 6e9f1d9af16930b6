using System.IO;
namespace SevenZip {
	/// <summary>
	/// Provides the fields that represent properties idenitifiers for setting a compressing coder.
	/// </summary>
	public interface IWriteCoderProperties {
		/// <summary>
		/// Writes coder properties to the specified stream.
		/// </summary>
		/// <param name="outStream">
		/// Output stream that takes the writing data.
		/// </param>
		void WriteCoderProperties(Stream outStream);
	}
}
