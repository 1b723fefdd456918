using System.Collections.Generic;

/// <summary>
/// Array helpers of the scripts: Join writes the values separated by the separator ("a,b,c");
/// Splice removes count items starting at index.
/// </summary>
public static class ObjectsTools {

	public static string Join<T> (IEnumerable<T> values, string separator) {
		return string.Join(separator, values);
	}

	public static void Splice<T> (this List<T> list, int index, int count) {
		list.RemoveRange(index, count);
	}
}
