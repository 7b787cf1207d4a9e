using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZalveTec.Utils {
	/// <summary>
	/// Class that provides extra functionality to the list class
	/// </summary>
	public static class ListExtension {
		/// <summary>
		/// Inserts an object at a position in a list after another object
		/// </summary>
		/// <param name="element">element to insert</param>
		/// <param name="after">element where to insert after, adds to end if not found</param>
		/// <returns>insert element</returns>
		public static T InsertAfter <T>( this IList<T> list, T element, T after ) {
			int p = list.Count;
			
			// A null after, or one not in the list, appends at the end.
			if ( after != null && list.Contains( after ) ) {
				p = list.IndexOf( after ) + 1;
			}
			
			list.Insert( p, element );
			return element;
		}
		
		/// <summary>
		/// Overwrites the first occurrence of toReplace with element; element is not removed from
		/// its old slot, so it can end up in the list twice. Returns -1 when nothing changed.
		/// Throws if element is null.
		/// </summary>
		public static int SwapElements<T>( this IList<T> list, T element, T toReplace ) {
			//no need to swap the same object or the one to replace does not exist
			if ( element.Equals( toReplace ) || !list.Contains( toReplace ) ) {
				return -1;
			}
			
			int pos = list.IndexOf( toReplace );
			list[pos] = element;
			
			return pos;
		}
		
		/// <summary>
		/// Returns the index a selection should move to after removal: the same slot, the new last
		/// one when the last item was removed, or -1 when the list is empty. Say element sits at
		/// index 2 in a 3-item list: removing it leaves a 2-item list, so 1 is returned.
		/// </summary>
		public static int RemoveElement<T>( this IList<T> list, T element ) {
			//get position
			int pos = list.IndexOf( element );
			list.Remove( element );
			
	        // A missing element gives pos -1; that is returned unchanged unless the list is now
	        // empty.
	        if ( list.Count > 0 ) {
	            if ( pos == list.Count ) {
	                pos--;
	            }   
	            return pos;
	        }
	        return -1;
	    }
	    
	    /// <summary>
	    /// Returns the index from before the move, not the new one; Remove takes out the first
	    /// equal item, so duplicates can shift the wrong entry.
	    /// </summary>
	    public static int MoveElementUp<T>( this IList<T> list, T element ) {
	    	//check if exists
			if ( !list.Contains( element ) ) {
				return -1;
			}
				
			int pos = list.IndexOf( element );
			if ( pos > 0 ) {
				list.Remove( element );
				
				list.Insert( pos-1, element );			
			}
			
			return pos;
		}
		
		/// <summary>
		/// Returns the index from before the move; the last item stays where it is.
		/// </summary>
		public static int MoveElementDown<T>( this IList<T> list, T element ) {
	    	//check if exists
			if ( !list.Contains( element ) ) {
				return -1;
			}
				
			int pos = list.IndexOf( element );
			if ( pos < list.Count-1 ) {
				list.Remove( element );
				
				list.Insert( pos+1, element );			
			}
			
			return pos;
		}
	}
}
