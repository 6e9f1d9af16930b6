namespace SevenZip {
	/// <summary>
	/// Receives progress notifications from a coder.
	/// </summary>
	public interface ICodeProgress {
		/// <summary>
		/// Callback progress.
		/// </summary>
		/// <param name="inSize">
		/// Input size.
		/// </param>
		/// <param name="outSize">
		/// Output size.
		/// </param>
		void SetProgress(long inSize, long outSize);
	}
}
