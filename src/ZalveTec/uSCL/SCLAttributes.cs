using System;

namespace ZalveTec.uSCL
{
	/// <summary>
	/// A category the command is listed under when it is added to an action.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class SCLCommandCategoryAttribute : Attribute
	{
		public readonly string Category;

		public SCLCommandCategoryAttribute(string category)
		{
			this.Category = category;
		}
	}

	/// <summary>
	/// What the command does, in one line and optional further lines.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class SCLCommandTooltipAttribute : Attribute
	{
		public readonly string Text;
		public readonly string[] Details;

		public SCLCommandTooltipAttribute(string text, string[] details = null)
		{
			this.Text = text;
			this.Details = details;
		}
	}

	/// <summary>
	/// Marks a method that InvokeMethod may call.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class ExposeMethodAttribute : Attribute
	{
	}
}
