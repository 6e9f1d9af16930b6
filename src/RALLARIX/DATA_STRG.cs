/*
 * Value type holding two byte-array fields and a bActive flag; in a default instance both arrays
 * are null.
 */
namespace RALLARIX {
	public struct DATA_STRG {
		public byte[] acStorage;
		public bool bActive;
		public byte[] acGarbage;
	}
}
