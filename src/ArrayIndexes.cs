/// <summary>
/// Wraps an int array in a class marked serializable so serializers can store it.
/// </summary>
[System.Serializable]
public class ArrayIndexes {

	public int[] indexes;
}
