/*
 * Runs reflection queries over a type's own assembly and over a type's custom attributes.
 * GetImplementers and GetInheritors scan every type in the assembly that defines the given type,
 * so types in other assemblies are never returned; the attribute helpers filter
 * Attribute.GetCustomAttributes by type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace ZalveTec.Utils {
	public static class Reflection {
		public static List<Type> GetImplementers( Type interfacetype, string  interfacename ) {
			List<Type> list = new List<Type>();
			TypeFilter findInterfaces = delegate( Type typeObj, object criteriaObj ) {
				// Interfaces are matched by their full name text, for example System.IDisposable,
				// so interfacename must include the namespace; interfacetype only selects which
				// assembly is scanned.
				return typeObj.ToString() == criteriaObj.ToString();
			};
	
			foreach (Type type in Assembly.GetAssembly( interfacetype ).GetTypes() ) {
				Type[] foundInterfaces = type.FindInterfaces( findInterfaces, interfacename );
				if ( foundInterfaces.Length > 0 ) {
					list.Add( type );
				}
			}
			return list;
		}
		
		
		public static List<Type> GetInheritors( Type classType ) {
			List<Type> list = new List<Type>();
	
			foreach ( Type type in Assembly.GetAssembly( classType ).GetTypes() ) {
				if ( type.IsSubclassOf( classType ) ) {
					list.Add( type );
				}
			}
			return list;
		}

		public static List<T> GetAttributes<T>( Type t ) where T : Attribute {
			List<T> attributeList = new List<T>();
			Attribute[] attributes = Attribute.GetCustomAttributes( t );
			foreach( Attribute a in attributes ) {
				if( a is T ) {
					attributeList.Add( (T) a );
				}
			}
			return attributeList;
		}

		public static T GetFirstAttribute<T>( Type t ) where T : Attribute {
			Attribute[] attributes = Attribute.GetCustomAttributes( t );
			foreach( Attribute a in attributes ) {
				if( a is T ) {
					return (T) a;
				}
			}
			// Since T is an Attribute class, this returns null when no attribute of type T is
			// present.
			return default(T);
		}
	}
}
