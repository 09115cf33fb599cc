// Stand-in for UnityScript's Array: the values as given (boxed), an int indexer and a settable length.
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array {
		List<object> values;

		public Array(params object[] values) { this.values = new List<object>(values); }

		public object this[int index] { get { return values[index]; } }

		public int length {
			get { return values.Count; }
			set {
				while (values.Count < value) values.Add(null);
				values.RemoveRange(value, values.Count - value);
			}
		}
	}
}
