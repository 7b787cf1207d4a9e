namespace ZalveTec.Utils {
	public enum ValueType { Bool, Int, Float, String }

	public enum ComparisonOperators {
		[DisplayAs( "==" )] Equal,
		[DisplayAs( "!=" )] NotEqual,
		[DisplayAs( "<" )] Smaller,
		[DisplayAs( "<=" )] SmallerEqual,
		[DisplayAs( ">" )] Greater,
		[DisplayAs( ">=" )] GreaterEqual
	}

	/// <summary>
	/// A bool, int, float or string; VType tells which field holds it. The properties are the
	/// fields under their other spelling.
	/// </summary>
	[System.Serializable]
	public class Value {
		public ValueType VType;
		public bool boolValue;
		public int intValue;
		public float floatValue;
		public string stringValue;

		public Value( bool value ) {
			this.VType = ValueType.Bool;
			this.boolValue = value;
		}

		public Value( int value ) {
			this.VType = ValueType.Int;
			this.intValue = value;
		}

		public Value( float value ) {
			this.VType = ValueType.Float;
			this.floatValue = value;
		}

		public Value( string value ) {
			this.VType = ValueType.String;
			this.stringValue = value;
		}

		public bool BoolValue { get { return boolValue; } set { boolValue = value; } }
		public int IntValue { get { return intValue; } set { intValue = value; } }
		public float FloatValue { get { return floatValue; } set { floatValue = value; } }
		public string StringValue { get { return stringValue; } set { stringValue = value; } }

		/// <summary>
		/// Compares by this value's type, with this value on the left: Smaller is this &lt; other.
		/// Floats count as equal within Float's tolerance.
		/// </summary>
		public bool CompareTo( Value other, ComparisonOperators op ) {
			int c;
			switch( VType ) {
				case ValueType.Bool: c = boolValue.CompareTo( other.boolValue ); break;
				case ValueType.Int: c = intValue.CompareTo( other.intValue ); break;
				case ValueType.Float: c = Float.Equal( floatValue, other.floatValue ) ? 0 : floatValue.CompareTo( other.floatValue ); break;
				default: c = string.CompareOrdinal( stringValue, other.stringValue ); break;
			}

			switch( op ) {
				case ComparisonOperators.Equal: return c == 0;
				case ComparisonOperators.NotEqual: return c != 0;
				case ComparisonOperators.Smaller: return c < 0;
				case ComparisonOperators.SmallerEqual: return c <= 0;
				case ComparisonOperators.Greater: return c > 0;
				default: return c >= 0;
			}
		}

		public override string ToString() {
			switch( VType ) {
				case ValueType.Bool: return boolValue.ToString();
				case ValueType.Int: return intValue.ToString();
				case ValueType.Float: return floatValue.ToString();
				default: return stringValue;
			}
		}
	}
}
