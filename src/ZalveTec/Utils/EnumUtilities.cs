using System;
using System.Reflection;

namespace ZalveTec.Utils {
	/// <summary>
	/// The text an enum member is shown as (EnumUtilities.GetDisplayAs).
	/// </summary>
	[AttributeUsage( AttributeTargets.Field )]
	public class DisplayAsAttribute : Attribute {
		public readonly string Text;

		public DisplayAsAttribute( string text ) {
			this.Text = text;
		}
	}

	public static class EnumUtilities {
		public static bool HasFlag<T>( T value, T flag ) where T : Enum {
			return value.HasFlag( flag );
		}

		public static T[] GetValues<T>() where T : Enum {
			return (T[])Enum.GetValues( typeof(T) );
		}

		/// <summary>
		/// The member's DisplayAs text, e.g. "==" for ComparisonOperators.Equal.
		/// </summary>
		public static string GetDisplayAs<T>( T value ) where T : Enum {
			return typeof(T).GetField( value.ToString() ).GetCustomAttribute<DisplayAsAttribute>().Text;
		}
	}

	/// <summary>
	/// Random picks among enum members, drawn from UnityEngine.Random.
	/// </summary>
	public class CBRandom {
		public T Choice<T>() where T : Enum {
			return Choose( EnumUtilities.GetValues<T>() );
		}

		/// <summary>
		/// One of the members set in flags.
		/// </summary>
		public T Choice<T>( T flags ) where T : Enum {
			return Choose( Array.FindAll( EnumUtilities.GetValues<T>(), v => flags.HasFlag( v ) ) );
		}

		private static T Choose<T>( T[] values ) {
			return values[UnityEngine.Random.Range( 0, values.Length )];
		}
	}
}
