namespace ZalveTec.uSCL
{
	/// <summary>
	/// Runs the SCLCommands on its own object one after another, in component order. Commands that
	/// are done at once go on in the same frame; the action is active until its last command exits.
	/// Executing it again starts over from the first command.
	/// </summary>
	public class SCLAction : SCLBaseAction
	{
		/// <summary>
		/// Executes the action when its scene begins.
		/// </summary>
		public bool ExecuteOnStart;

		SCLCommand[] commands = new SCLCommand[0];
		int current;

		void Start()
		{
			if (this.ExecuteOnStart)
			{
				// Invoked, so it runs once every Start of the scene is done, the SystemManager's
				// scene start included.
				this.Invoke("Execute", 0);
			}
		}

		public override void Execute()
		{
			this.commands = this.GetComponents<SCLCommand>();
			this.current = -1;
			this.EnterNext();
		}

		public override bool isActive()
		{
			return this.current < this.commands.Length;
		}

		void Update()
		{
			if (this.isActive())
			{
				SCLCommand command = this.commands[this.current];
				command.UpdateCommand();

				if (command.IsDone())
				{
					command.Exit();
					this.EnterNext();
				}
			}
		}

		/// <summary>
		/// Enters the following commands until one is not done yet or none is left.
		/// </summary>
		void EnterNext()
		{
			while (++this.current < this.commands.Length)
			{
				SCLCommand command = this.commands[this.current];
				command.Enter();

				if (!command.IsDone())
				{
					return;
				}

				command.Exit();
			}
		}
	}
}
