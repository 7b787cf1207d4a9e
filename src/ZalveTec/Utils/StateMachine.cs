using System.Collections.Generic;

namespace ZalveTec.Utils {
	public interface IState {
		void Enter();
		void Update();
		void Exit();
		bool isDone();
	}

	public interface IExpression {
		bool Evaluate();
	}

	/// <summary>
	/// Holds while the delegate returns the expected result.
	/// </summary>
	public class DelegateCondition : IExpression {
		public delegate bool conditionDelegate();

		private conditionDelegate condition;
		private bool expected;

		public DelegateCondition( conditionDelegate condition, bool expected ) {
			this.condition = condition;
			this.expected = expected;
		}

		public bool Evaluate() {
			return condition() == expected;
		}
	}

	/// <summary>
	/// States and conditions are referred to by the ids their Add calls return. Each Update runs
	/// the current state; once it is done, the first transition from it (in the order added) whose
	/// condition holds fires: Exit of the state, then Enter of the next one.
	/// </summary>
	public class StateMachine {
		private struct Transition {
			public int From, To, Condition;
		}

		private List<IState> states = new List<IState>();
		private List<IExpression> conditions = new List<IExpression>();
		private List<Transition> transitions = new List<Transition>();
		private int current;

		public int AddState( IState state ) {
			states.Add( state );
			return states.Count - 1;
		}

		public int AddCondition( IExpression condition ) {
			conditions.Add( condition );
			return conditions.Count - 1;
		}

		public void AddConditionTransition( int from, int to, int condition ) {
			transitions.Add( new Transition { From = from, To = to, Condition = condition } );
		}

		public void SetInitialState( int state ) {
			current = state;
		}

		/// <summary>
		/// Enters the initial state.
		/// </summary>
		public void Start() {
			states[current].Enter();
		}

		public void Update() {
			states[current].Update();
			if( !states[current].isDone() ) {
				return;
			}

			foreach( Transition transition in transitions ) {
				if( transition.From == current && conditions[transition.Condition].Evaluate() ) {
					states[current].Exit();
					current = transition.To;
					states[current].Enter();
					return;
				}
			}
		}

		public int GetCurrentState() {
			return current;
		}
	}
}
