/*
 * Writes each character of the given text to the Unity log, one entry per character, and returns
 * an empty dictionary.
 */
using UnityEngine;

using System.Collections.Generic;

namespace ZalveTec.Utils {
	public static class FileReader {
		public static Dictionary<string, string> ReadCSV( string text ) {
			Dictionary<string, string> arguments = new Dictionary<string, string>();
			for( int i = 0; i < text.Length; i++ ) {
					Debug.Log( text[i] );
				}
			return arguments;
		}
	}
}
