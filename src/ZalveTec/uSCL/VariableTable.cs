using UnityEngine;
using ZalveTec.Utils;

namespace ZalveTec.uSCL
{
	/// <summary>
	/// This object provides a collection of variable containing objects.
	/// For each type a unique name is assigned to the container in form of a dictionary.
	/// E.g. values of type bool are contained and accessed via the bool dictionary.
	/// </summary>
	public class VariableTable : MonoBehaviour
	{
		//the various dictionaries.
		[SerializeField]
		private FloatVariableDict floatVariableDict = new FloatVariableDict();
		[SerializeField]
		private BoolVariableDict boolVariableDict = new BoolVariableDict();
		[SerializeField]
		private IntVariableDict intVariableDict = new IntVariableDict();
		[SerializeField]
		private StringVariableDict stringVariableDict = new StringVariableDict();
	
		// Use this for initialization
		void Start ()
		{
			// Rebuilds the lookups from the serialized lists. SetValue and GetValue depend on this
			// having run.
			buildDicts();

		}

		private void buildDicts()
		{
			boolVariableDict.UpdateDictionary();
			floatVariableDict.UpdateDictionary();
			intVariableDict.UpdateDictionary();
			stringVariableDict.UpdateDictionary();
		}

		#region public methods

		public string[] GetNames(ValueType type)
		{
			// An unhandled type yields an empty array rather than null.
			var result = new string[0];

			switch (type)
			{
				case ValueType.Bool :
					result = boolVariableDict.GetEntryNames();
					break;
				case ValueType.Float :
					result = floatVariableDict.GetEntryNames();
					break;
				case ValueType.Int :
					result = intVariableDict.GetEntryNames();
					break;
				case ValueType.String :
					result = stringVariableDict.GetEntryNames();
					break;
				default :
					break;

			}

			return result;
		}

		/// <summary>
		/// Add a variable with designated value to the table. The value is added to the dictonary associated with the given type.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="type">Type.</param>
		/// <param name="initial">Initial.</param>
		public void AddVariable (string name, ValueType type, Value initial)
		{
			// The name comes back unchanged, so a name already in the chosen dictionary makes the
			// add throw.
			string new_name = resolveNameClash(name);
			
			// Each type has its own dictionary, so the same name can exist once per type. Only the
			// field of initial that matches type is read. An unhandled type adds nothing.
			switch (type)
			{
				case ValueType.Bool :
					boolVariableDict.AddVariable(new_name, initial.BoolValue);
					
					break;
				case ValueType.Float :
					floatVariableDict.AddVariable(new_name, initial.FloatValue);

					break;
				case ValueType.Int :
					intVariableDict.AddVariable(new_name, initial.IntValue);

					break;
				case ValueType.String :
					stringVariableDict.AddVariable(new_name, initial.StringValue);
					
					break;
				default :
					break;
			}
		}

		/// <summary>
		/// Removes the variable.
		/// </summary>
		/// <param name="type">Type of data that is referenced in the name string.</param>
		/// <param name="name">The variable name.</param>
		public void RemoveVariable (ValueType type, string name)
		{
			// Unknown names and unhandled types are ignored.
			switch (type)
			{
				case ValueType.Bool :
					boolVariableDict.RemoveVariable(name);
					
					break;
				case ValueType.Float :
					floatVariableDict.RemoveVariable(name);
					
					break;
				case ValueType.Int :
					intVariableDict.RemoveVariable(name);
					
					break;
				case ValueType.String :
					stringVariableDict.RemoveVariable(name);
					
					break;
				default :
					break;
			}
		}

		/// <summary>
		/// Sets the variable identified by name to the assigned value.
		/// 
		/// The variable has to exist.
		/// </summary>
		public void SetValue (string name, Value value)
		{
			// The dictionary is chosen by value.VType, so the value's type must match the
			// variable's type. A name stored under another type is not found.
			switch (value.VType)
			{
				case ValueType.Bool :
					boolVariableDict.SetValue(name, value.BoolValue);
					
					break;
				case ValueType.Float :
					floatVariableDict.SetValue(name, value.FloatValue);
					
					break;
				case ValueType.Int :
					intVariableDict.SetValue(name, value.IntValue);
					
					break;
				case ValueType.String :
					stringVariableDict.SetValue(name, value.StringValue);
					
					break;
				default :
					break;
			}
		}

		/// <summary>
		/// Gets the variable value associated with the parameters.
		/// </summary>
		public Value GetValue(ValueType type, string name)
		{
			// For an unhandled type, this starting value is returned unchanged. Otherwise only the
			// field for the requested type is assigned.
			Value result = new Value(false);
			switch (type)
			{
				case ValueType.Bool :
					result.BoolValue = boolVariableDict.GetValue(name);	
					break;
				case ValueType.Float :
					result.FloatValue = floatVariableDict.GetValue(name);					
					break;
				case ValueType.Int :
					result.IntValue = intVariableDict.GetValue(name);					
					break;
				case ValueType.String :
					result.StringValue = stringVariableDict.GetValue(name);
					break;
				default :
					break;
			}
			return result;
		}


		#endregion
		
		#region internal methods

		/// <summary>
		/// Resolves name clashes.
		/// 
		/// Currently does nothing.
		/// </summary>
		/// <returns>The name clash.</returns>
		/// <param name="name">Name.</param>
		private string resolveNameClash(string name)
		{
			return name;
		}
		#endregion
		
	}
}
