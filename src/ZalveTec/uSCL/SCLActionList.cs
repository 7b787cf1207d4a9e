namespace ZalveTec.uSCL
{
	/// <summary>
	/// Each Execute runs the next of its Actions, starting again at the first after the last.
	/// </summary>
	public class SCLActionList : SCLBaseAction
	{
		public SCLBaseAction[] Actions;

		int counter;
		SCLBaseAction running;

		public override void Execute()
		{
			this.running = this.Actions[this.counter];
			this.counter = (this.counter + 1) % this.Actions.Length;
			this.running.Execute();
		}

		/// <summary>
		/// Active while the action it ran last is.
		/// </summary>
		public override bool isActive()
		{
			return this.running != null && this.running.isActive();
		}
	}
}
