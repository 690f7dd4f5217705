/*
 * Supplies an empty enter handler and an empty leave handler for each expression node kind it
 * covers, so a derived visitor overrides only the phases it needs and inherits no-ops for the
 * rest. EvaluatorVisitor, for instance, does nearly all its work in leave handlers: each pops the
 * lambdas its operands already pushed onto its stack and pushes one combined lambda. That relies
 * on a node's leave phase running after its children's. None of these handlers reads or writes any
 * state, so a subclass can walk any tree without failing on node kinds it ignores.
 */
namespace Infragistics.Reports.Expressions {
/// <summary>
/// Not abstract, so it can be instantiated as is, and a visitor of exactly this type walks a tree
/// without doing anything.
/// </summary>
internal class ExpressionVisitorBase : IExpressionVisitor {
#region IVisitor<IntegerLiteral> Members

		/// <summary>
		/// DebuggerStepThrough makes the debugger step over these empty bodies instead of into
		/// them, so stepping through a walk stops only in overriding handlers; every handler below
		/// carries the same attribute.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(IntegerLiteral expression) {
		}

		/// <summary>
		/// EvaluatorVisitor overrides this leave handler, and those of the other literal kinds, to
		/// push a lambda returning the literal's value boxed as object; it leaves their enter
		/// handlers empty.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(IntegerLiteral expression) {
		}

		#endregion

		#region IVisitor<DoubleLiteral> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(DoubleLiteral expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(DoubleLiteral expression) {
		}

		#endregion

		#region IVisitor<BooleanLiteral> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(BooleanLiteral expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(BooleanLiteral expression) {
		}

		#endregion

		#region IVisitor<IdentifierLiteral> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(IdentifierLiteral expression) {
		}

		/// <summary>
		/// In EvaluatorVisitor, leaving an identifier resolves it as a member name while a member
		/// access is open. Otherwise, if it matches one of the built-in type keywords,
		/// case-insensitively, it pushes that type. Any other identifier pushes nothing.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(IdentifierLiteral expression) {
		}

		#endregion

		#region IVisitor<ContextExpression> Members

		/// <summary>
		/// EvaluatorVisitor leaves this empty and does its context work on leave, when it pushes a
		/// lambda for the scope's items or for the current parameter.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(ContextExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(ContextExpression expression) {
		}

		#endregion

		#region IVisitor<CharacterLiteral> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(CharacterLiteral expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(CharacterLiteral expression) {
		}

		#endregion

		#region IVisitor<StringLiteral> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(StringLiteral expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(StringLiteral expression) {
		}

		#endregion

		#region IVisitor<FunctionCallExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(FunctionCallExpression expression) {
		}

		/// <summary>
		/// EvaluatorVisitor overrides this leave handler to pop one lambda per argument and, for a
		/// non-aggregate call with a primary expression, one more for the target.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(FunctionCallExpression expression) {
		}

		#endregion

		#region IVisitor<ArgumentList> Members

		/// <summary>
		/// EvaluatorVisitor overrides neither ArgumentList handler; argument values reach a call
		/// only through the lambdas each argument pushes.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(ArgumentList expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(ArgumentList expression) {
		}

		#endregion

		#region IVisitor<NegationExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(NegationExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(NegationExpression expression) {
		}

		#endregion

		#region IVisitor<MemberAccessExpression> Members

		/// <summary>
		/// EvaluatorVisitor overrides this enter handler to raise its member-access depth and to
		/// record the parent and inferred-fields flags. The identifier's leave handler reads those
		/// flags later in the walk, so they have to be set before it runs.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(MemberAccessExpression expression) {
		}

		/// <summary>
		/// Overridden in EvaluatorVisitor to lower the depth raised on enter; outside any access
		/// the depth returns to zero, and identifiers are then treated as type names.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(MemberAccessExpression expression) {
		}

		#endregion

		#region IVisitor<EqualExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(EqualExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(EqualExpression expression) {
		}

		#endregion

		#region IVisitor<DifferentExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(DifferentExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(DifferentExpression expression) {
		}

		#endregion

		#region IVisitor<EqualOrGreaterThanExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(EqualOrGreaterThanExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(EqualOrGreaterThanExpression expression) {
		}

		#endregion

		#region IVisitor<EqualOrLessThanExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(EqualOrLessThanExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(EqualOrLessThanExpression expression) {
		}

		#endregion

		#region IVisitor<GreaterThanExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(GreaterThanExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(GreaterThanExpression expression) {
		}

		#endregion

		#region IVisitor<LessThanExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(LessThanExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(LessThanExpression expression) {
		}

		#endregion

		#region IVisitor<AddExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(AddExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(AddExpression expression) {
		}

		#endregion

		#region IVisitor<SubstractExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(SubstractExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(SubstractExpression expression) {
		}

		#endregion

		#region IVisitor<MultiplyExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(MultiplyExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(MultiplyExpression expression) {
		}

		#endregion

		#region IVisitor<DivideExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(DivideExpression expression) {
		}

		/// <summary>
		/// EvaluatorVisitor chooses integral division in this leave handler when the node's
		/// operator is integer division, and ordinary division otherwise.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(DivideExpression expression) {
		}

		#endregion

		#region IVisitor<ModulusExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(ModulusExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(ModulusExpression expression) {
		}

		#endregion

		#region IVisitor<AndExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(AndExpression expression) {
		}

		/// <summary>
		/// When the node short-circuits, EvaluatorVisitor's override compiles both operand lambdas
		/// and passes them as delegates to the lazy method. Otherwise both operand bodies are
		/// passed as values.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(AndExpression expression) {
		}

		#endregion

		#region IVisitor<OrExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(OrExpression expression) {
		}

		/// <summary>
		/// Mirrors the And case: a short-circuit Or gets compiled operand delegates, and a plain
		/// one gets both operand values.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(OrExpression expression) {
		}

		#endregion

		#region IVisitor<XorExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(XorExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(XorExpression expression) {
		}

		#endregion

		#region IVisitor<LeftShiftExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(LeftShiftExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(LeftShiftExpression expression) {
		}

		#endregion

		#region IVisitor<RightShiftExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(RightShiftExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(RightShiftExpression expression) {
		}

		#endregion

		#region IVisitor<LikeExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(LikeExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(LikeExpression expression) {
		}

		#endregion

		#region IVisitor<IsExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(IsExpression expression) {
		}

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(IsExpression expression) {
		}

		#endregion

		#region IVisitor<NotExpression> Members

		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitEnter(NotExpression expression) {
		}

		/// <summary>
		/// In EvaluatorVisitor, negation and Not each pop a single operand lambda and push one
		/// wrapping call, so they leave the stack depth unchanged.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public virtual void VisitLeave(NotExpression expression) {
		}

		#endregion
	}	
}
