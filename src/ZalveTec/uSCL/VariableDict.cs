using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ZalveTec.Utils;


namespace ZalveTec.uSCL
{
	/// <summary>
	/// Defines elements to be contained in the VariableDicts. 
	/// To extend, subclass should be introduced.
	/// The element should then be added as a field in the VariableTable and in the dictionary as well...
	/// </summary>
	[Serializable]
	public class VariableDictEntry<T> {		
		/// <summary>
		/// Names are keys in the lookup dictionary and must be unique within one dictionary.
		/// </summary>
		public string name;
		public T value;
	}
	#region serializable dictionaries
	[Serializable]
	public class BoolEntry : VariableDictEntry<bool>{}

	[Serializable]
	public class FloatEntry : VariableDictEntry<float>{}
	
	[Serializable]
	public class IntEntry : VariableDictEntry<int>{}
	
	[Serializable]
	public class StringEntry : VariableDictEntry<string>{}
	#endregion

	/// <summary>
	/// Defines a dictionary to be contained in the variable table.
	/// 
	/// Use this to create a new type of variable dictionary.
	/// 
	/// E is a VariableDictEntry to be contained in the variable dict.
	/// </summary>
	[Serializable]
	public class VariableDict <T, E> where E : VariableDictEntry<T>, new () {

		/// <summary>
		/// Unity does not serialize dictionaries, so EntryList holds the stored data and EntryDict
		/// is rebuilt from it.
		/// </summary>
		private IDictionary<string, E> EntryDict;
		[SerializeField]
		private List<E> EntryList = new List<E>();
		
		public string[] GetEntryNames () {
			// Built on demand if no rebuild has happened yet.
			if (EntryDict == null) UpdateDictionary();
			var result =  new string[EntryDict.Keys.Count];
			EntryDict.Keys.CopyTo(result,0);
			return result;

		}

		public void AddVariable (string name, T initialval)
		{
			E entry = new E();
			entry.name = name;
			entry.value = initialval;
			
			// A name already present throws before the list changes.
			if (EntryList.Exists(e => e.name == name))
				throw new ArgumentException("A variable named '" + name + "' already exists.");
			EntryList.Add(entry);
			UpdateDictionary();
		}
		
		public void RemoveVariable (string name)
		{
			int index = -1;
			// If several entries share the name, only the last one is removed.
			for (int i = 0; i< EntryList.Count; ++i)
			{
				if (EntryList[i].name == name)
					index = i;
			}
			
			if (index != -1)
				EntryList.RemoveAt(index);
			
			UpdateDictionary();
		}
		
		public void SetValue (string name, T value)
		{
			// The dictionary holds the same entry objects as the list, so the change also lands in
			// the serialized list. Throws if the name is missing or the dictionary was never
			// built.
			EntryDict[name].value = value;
		}
		
		public T GetValue (string name)
		{
			// Same preconditions as SetValue.
			return EntryDict[name].value;
		}


		/// <summary>
		///  Updates the dictionary.
		/// </summary>
		public void UpdateDictionary()
		{
			// Rebuilt from scratch, so after any add or remove it mirrors the list.
			EntryDict = new Dictionary<string, E>();
			
			foreach (var entry in EntryList)
				EntryDict.Add(entry.name, entry);
		}
	}

	#region VariableDict derivatives

	[Serializable]
	public class BoolVariableDict : VariableDict <bool, BoolEntry>{}
	
	[Serializable]
	public class FloatVariableDict : VariableDict <float, FloatEntry>{}

	[Serializable]
	public class IntVariableDict : VariableDict <int, IntEntry>{}
	
	[Serializable]
	public class StringVariableDict : VariableDict <string, StringEntry> {}

	#endregion
	
}
