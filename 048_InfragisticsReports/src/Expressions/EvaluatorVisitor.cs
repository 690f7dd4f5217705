namespace Infragistics.Reports.Expressions {
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using LinqExpression = System.Linq.Expressions.Expression;

/// <summary>
/// Evaluates expressions.
/// </summary>
internal class EvaluatorVisitor : ExpressionVisitorBase {
		#region Members

		/// <summary>
		/// Characters below Space are treated as control characters, except for these three, which
		/// are kept in text results.
		/// </summary>
		private const char Space = ' ';
		private const char Enter = '\n';
		private const char LineFeed = '\r';
		private const char Tab = '\t';
		private readonly IDictionary<string, Type> typeIdentifiers;
		private readonly Stack<LambdaExpression> lambdaStack;
		private readonly Stack<ParameterExpression> parameterStack;
		private readonly ErrorManager errorManager;
		/// <summary>
		/// Counter rather than flag because member accesses nest, for example a.b.c; an identifier
		/// is a member name while the counter is above zero.
		/// </summary>
		private int accessingMember;
		/// <summary>
		/// Cleared after the first member name is resolved, so only the name right after a
		/// parent-scope context is resolved on the parent.
		/// </summary>
		private bool parentMember = false;
        private bool scaleUp;

		/// <summary>
		/// Gets the evaluation context.
		/// </summary>
		/// <value>The evaluation context.</value>
		private IRuntimeEvaluationContext EvaluationContext { get; set; }

		#endregion

		#region ExpressionVisitorBase overrides

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(IntegerLiteral expression) {
			// All literals push a lambda that returns the value boxed as object, so every operand
			// on the stack has the same return type.
			this.ResolveConstant(expression);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(DoubleLiteral expression) {
			this.ResolveConstant(expression);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(BooleanLiteral expression) {
			this.ResolveConstant(expression);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(CharacterLiteral expression) {
			this.ResolveConstant(expression);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(StringLiteral expression) {
			this.ResolveConstant(expression);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(NegationExpression expression) {
			this.ResolveUnary(EvaluatorHelper.NegateMethod);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(NotExpression expression) {
			this.ResolveUnary(EvaluatorHelper.NotMethod);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(AddExpression expression) {
			// Addition alone receives the report culture, which the helper can use when one
			// operand is text, for example 1 + "2".
			this.ResolveBinary(EvaluatorHelper.AddMethod, this.EvaluationContext.Globals.Culture);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(SubstractExpression expression) {
			this.ResolveBinary(EvaluatorHelper.SubtractMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(MultiplyExpression expression) {
			this.ResolveBinary(EvaluatorHelper.MultiplyMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(DivideExpression expression) {
			// A null expression falls through to ordinary division; only the integer-division
			// operator selects the integral method.
			this.ResolveBinary(expression != null && expression.Operator == Operators.IntegerDivision ? EvaluatorHelper.IntegralDivideMethod : EvaluatorHelper.DivideMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(ModulusExpression expression) {
			this.ResolveBinary(EvaluatorHelper.ModuloMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(LeftShiftExpression expression) {
			this.ResolveBinary(EvaluatorHelper.LeftShiftMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(RightShiftExpression expression) {
			this.ResolveBinary(EvaluatorHelper.RightShiftMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(EqualExpression expression) {
			this.ResolveBinary(EvaluatorHelper.EqualMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(DifferentExpression expression) {
			this.ResolveBinary(EvaluatorHelper.NotEqualMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(EqualOrGreaterThanExpression expression) {
			this.ResolveBinary(EvaluatorHelper.GreaterThanOrEqualMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(EqualOrLessThanExpression expression) {
			this.ResolveBinary(EvaluatorHelper.LessThanOrEqualMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(GreaterThanExpression expression) {
			this.ResolveBinary(EvaluatorHelper.GreaterThanMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(LessThanExpression expression) {
			this.ResolveBinary(EvaluatorHelper.LessThanMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(AndExpression expression) {
			DataContract.NotNull(expression, "expression");
			if (expression.ShortCircuit) {
				// Short-circuit forms get compiled operand delegates instead of values, so the
				// right side runs only if the helper calls it.
				this.ResolveBinary(EvaluatorHelper.LazyAndMethod, true);
			}
			else {
				this.ResolveBinary(EvaluatorHelper.AndMethod, false);
			}
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(OrExpression expression) {
			DataContract.NotNull(expression, "expression");
			if (expression.ShortCircuit) {
				this.ResolveBinary(EvaluatorHelper.LazyOrMethod, true);
			}
			else {
				this.ResolveBinary(EvaluatorHelper.OrMethod, false);
			}
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(XorExpression expression) {
			this.ResolveBinary(EvaluatorHelper.XorMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(LikeExpression expression) {
			this.ResolveBinary(EvaluatorHelper.LikeMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(IsExpression expression) {
			this.ResolveBinary(EvaluatorHelper.IsMethod, false);
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'enter' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitEnter(MemberAccessExpression expression) {
			DataContract.NotNull(expression, "expression");
			// Only a context node as the direct inner expression sets the parent and scale-up
			// flags; any other inner expression clears both.
			ContextExpression scopeExpression = expression.InnerExpression as ContextExpression;
			accessingMember++;
			parentMember = scopeExpression != null && scopeExpression.Scope == ContextScope.Parent;
            scaleUp = scopeExpression != null && scopeExpression.Scope == ContextScope.Fields && scopeExpression.Inferred;
		}

        /// <summary>
        /// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
        /// </summary>
        /// <param name="expression">The expression.</param>
        public override void VisitLeave(MemberAccessExpression expression) {
			accessingMember--;
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(IdentifierLiteral expression) {
			if (expression != null) {
				if (accessingMember > 0) {
                    // Pops the object being accessed from the stack, so the inner expression must
                    // already have pushed exactly one lambda.
                    this.ResolveMember(expression.Value, this.parentMember, this.scaleUp);
					this.parentMember = false;
					return;
				}

				// Outside member access, an identifier pushes something only if it is a known type
				// name (case-insensitive); any other identifier pushes nothing, so the stack count
				// check at the end reports it.
				if (this.typeIdentifiers.ContainsKey(expression.Value)) {
					ResolveType(expression.Value);
				}
			}
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(FunctionCallExpression expression) {
			if (expression != null && expression.IsAggregate) {
				ResolveAggregate(expression);
			}
			else {
				ResolveCall(expression);
			}
		}

		/// <summary>
		/// When overridden in a derived class, provides a handler for the 'left' phase of that type of expression part
		/// </summary>
		/// <param name="expression">The expression.</param>
		public override void VisitLeave(ContextExpression expression) {
			// Parent and Fields scopes return the parameter itself, so their items are read from
			// the context at run time; other scopes capture their items as a constant while the
			// tree is being built.
			LambdaExpression lambda = LinqExpression.Lambda(this.parameterStack.Peek(), this.parameterStack.Peek());

			if (expression != null) {
				switch (expression.Scope) {
					case ContextScope.Parent:
					case ContextScope.Fields:
						lambda = LinqExpression.Lambda(this.parameterStack.Peek(), this.parameterStack.Peek());
						break;
					default:
						lambda = LinqExpression.Lambda(LinqExpression.Constant(this.EvaluationContext.GetScopeItems(expression.Scope)), this.parameterStack.Peek());
						break;
				}
			}

			lambdaStack.Push(lambda);
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EvaluatorVisitor"/> class.
		/// </summary>
		internal EvaluatorVisitor(IRuntimeEvaluationContext context) {
			DataContract.NotNull(context, "context");
			DataContract.NotNull(context.ExpressionCache, "context.ExpressionCache");
			this.EvaluationContext = context;
			this.errorManager = new ErrorManager();
			this.lambdaStack = new Stack<LambdaExpression>();
			this.parameterStack = new Stack<ParameterExpression>();
			// OrdinalIgnoreCase lets "INT" or "datetime" match. Only these keyword-style names can
			// be used as types in formulas.
			this.typeIdentifiers = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase) {
				{"bool", typeof(bool)},
				{"char", typeof(char)},
				{"string", typeof(string)},
				{"sbyte", typeof(sbyte)},
				{"short", typeof(short)},
				{"int", typeof(int)},
				{"long", typeof(long)},
				{"byte", typeof(byte)},
				{"ushort", typeof(ushort)},
				{"uint", typeof(uint)},
				{"ulong", typeof(ulong)},
				{"float", typeof(float)},
				{"double", typeof(double)},
				{"decimal", typeof(decimal)},
				{"object", typeof(object)},
				{"DateTime", typeof(DateTime)},
				{"TimeSpan", typeof(TimeSpan)},
				{"Guid", typeof(Guid)},
			};
		}
		#endregion

		#region Methods

		#region Internal

		/// <summary>
		/// Evaluates the specified expression.
		/// </summary>
		/// <param name="expression">The <see cref="Expression"/>.</param>
		/// <returns>The <see cref="EvaluationResult"/>Rs.</returns>
		internal EvaluationResult Evaluate(Expression expression) {
			object value;

			// Lookup order is cached value, then cached compiled delegate, and only then a new
			// build. A value that is cached skips evaluation, so its errors are never reported
			// again.
			if (!this.EvaluationContext.TryGetCachedValue(expression, out value)) {
				Func<IRuntimeEvaluationContext, object> evaluator;

				if (!this.EvaluationContext.TryGetCachedEvaluator(expression, out evaluator)) {
					try {
						// The root parameter must be pushed before the visit, because every
						// resolver peeks at it to build its lambda.
						this.parameterStack.Push(LinqExpression.Parameter(typeof(IRuntimeEvaluationContext), "accesor"));
					    expression.Accept(this);

	                    // A well-formed formula leaves exactly one lambda on the stack. For
	                    // example, "1 2" would leave two, and an unknown bare identifier would
	                    // leave none.
	                    if (this.lambdaStack.Count != 1) {
							value = SR.ExpressionsErrorResult;
							this.errorManager.Errors.Add(new ExpressionError(SR.UnexpectedEndStackErrorMsg));
						}
					}
					catch (Exception ex) {
						value = SR.ExpressionsErrorResult;
						this.errorManager.Errors.Add(new ExpressionError(ex.Message, ex));
					}

					// The lambda is compiled and cached only if nothing failed, so a broken
					// formula is rebuilt and reports its errors again each time.
					if (this.errorManager.Errors.Count == 0) {
						LambdaExpression lambda = this.lambdaStack.Pop();
						evaluator = lambda.Compile() as Func<IRuntimeEvaluationContext, object>;

						if (evaluator != null) {
							this.EvaluationContext.AddCachedEvaluator(expression, evaluator);
						}
						else {
							value = SR.ExpressionsErrorResult;
							this.errorManager.Errors.Add(new ExpressionError(SR.ExpressionEvaluatorBuildErrorMsg));
						}
					}
				}

				if (this.errorManager.Errors.Count == 0 && evaluator != null) {
					try {
						// The cleaned value is the one checked and returned. Helper sentinels for
						// an unknown property or method are turned into an error plus the error
						// result.
						value = CheckValue(evaluator(this.EvaluationContext));
						if (value is InvalidProperty || value is InvalidMethod) {
							errorManager.Errors.Add(new ExpressionError(SR.InvalidFunctionErrorMsg(value)));
							value = SR.ExpressionsErrorResult;
						}
					}
					catch (Exception ex) {
						value = SR.ExpressionsErrorResult;
						this.errorManager.Errors.Add(new ExpressionError(ex.Message, ex));
					}
				}
			}

			// The error list is shared by every call on this visitor, so errors from earlier
			// Evaluate calls also appear in later results.
			return new EvaluationResult { Value = value, Errors = this.errorManager.Errors };
		}


        internal LambdaExpression BuilLambda(Expression expression, Type parameterType) {
            // Builds a lambda over an item parameter of the given type instead of the context.
            // Errors are recorded but Pop still runs, and it throws if the stack is empty.
            this.parameterStack.Push(LinqExpression.Parameter(parameterType, "item"));
            expression.Accept(this);

            if (this.lambdaStack.Count != 1) {
                errorManager.Errors.Add(new ExpressionError(SR.UnexpectedEndStackErrorMsg));
            }

            return this.lambdaStack.Pop();
        }

		internal object EndEvaluate(FunctionCallExpression expression) {
			return this.Evaluate(expression);
		}

		#endregion

		#region Resolvers

		/// <summary>
		/// Resolves the constant expression
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="expression"></param>
		private void ResolveConstant<T>(Literal<T> expression) {
			// Convert boxes value types to object so that the lambda's body type is always object.
			this.lambdaStack.Push(LinqExpression.Lambda(LinqExpression.Convert(LinqExpression.Constant(expression.Value), typeof(object)), this.parameterStack.Peek()));
		}

		/// <summary>
		/// Resolves the unary expression
		/// </summary>
		/// <param name="methodInfo"></param>
		private void ResolveUnary(MethodInfo methodInfo) {
			LambdaExpression operand = this.lambdaStack.Pop();
			// Operands are boxed as object so the helper can decide at run time how to treat mixed
			// types.
			var param = LinqExpression.Convert(operand.Body, typeof(object)); // se usa para poder hacer evaluaciones más dinámicas (Ej 1 + "2").
			var negate = LinqExpression.Lambda(LinqExpression.Convert(LinqExpression.Call(methodInfo, param), typeof(object)), this.parameterStack.Peek());
			this.lambdaStack.Push(negate);
		}

		/// <summary>
		/// Resolves the binary expression, optionally evaluating its operands lazily.
		/// </summary>
		/// <param name="methodInfo"></param>
		/// <param name="lazy"></param>
		private void ResolveBinary(MethodInfo methodInfo, Boolean lazy) {
			// The right operand was pushed last, so it is popped first.
			LambdaExpression right = this.lambdaStack.Pop();
			LambdaExpression left = this.lambdaStack.Pop();
			if (lazy) {
				// Each operand is compiled on its own and embedded as a constant delegate; the
				// helper receives the context parameter and can invoke them as needed.
				var leftLambda = LinqExpression.Constant(left.Compile());
				var rightLambda = LinqExpression.Constant(right.Compile());
				var lazyOp = LinqExpression.Lambda(
					LinqExpression.Convert(
						LinqExpression.Call(methodInfo,
										leftLambda,
										rightLambda,
										this.parameterStack.Peek()),
						typeof(object)),
					this.parameterStack.Peek());
				this.lambdaStack.Push(lazyOp);
			}
			else {
				var leftBody = LinqExpression.Convert(left.Body, typeof(object)); // se usa para poder hacer evaluaciones más dinámicas (Ej 1 + "2").
				var rightBody = LinqExpression.Convert(right.Body, typeof(object));
				var binaryOp = LinqExpression.Lambda(
					LinqExpression.Convert(
						LinqExpression.Call(methodInfo,
										leftBody,
										rightBody),
						typeof(object)),
					this.parameterStack.Peek());
				this.lambdaStack.Push(binaryOp);
			}
		}

		/// <summary>
		/// Resolves the binary expression passing the specified culture.
		/// </summary>
		/// <param name="methodInfo"></param>
		/// <param name="culture"></param>
		private void ResolveBinary(MethodInfo methodInfo, CultureInfo culture) {
			LambdaExpression right = this.lambdaStack.Pop();
			LambdaExpression left = this.lambdaStack.Pop();
			var leftBody = LinqExpression.Convert(left.Body, typeof(object)); // se usa para poder hacer evaluaciones más dinámicas (Ej 1 + "2").
			var rightBody = LinqExpression.Convert(right.Body, typeof(object));
			var binaryOp = LinqExpression.Lambda(
				LinqExpression.Convert(
					LinqExpression.Call(methodInfo,
									leftBody,
									rightBody,
									LinqExpression.Constant(culture)),
					typeof(object)),
				this.parameterStack.Peek());
			this.lambdaStack.Push(binaryOp);
		}

		/// <summary>
		/// Resolves the member expressions
		/// </summary>
		/// <param name="memberName"></param>
		/// <param name="onParent"></param>
        /// <param name="scaleup"></param>
        private void ResolveMember(String memberName, Boolean onParent, bool scaleup) {
			// The accessor receives the parent and scale-up flags as constants fixed at build
			// time, not at run time.
			LinqExpression member = this.lambdaStack.Pop().Body;
			var access = LinqExpression.Call(EvaluatorHelper.AccessorMethod, LinqExpression.Convert(member, typeof(object)), LinqExpression.Constant(memberName), LinqExpression.Constant(onParent), LinqExpression.Constant(scaleup));
			this.lambdaStack.Push(LinqExpression.Lambda(access, this.parameterStack.Peek()));
		}

		/// <summary>
		/// Resolves the types expression
		/// </summary>
		/// <param name="typeName"></param>
		private void ResolveType(String typeName) {
			var access = LinqExpression.Lambda(LinqExpression.Constant(this.typeIdentifiers[typeName]), this.parameterStack.Peek());
			this.lambdaStack.Push(access);
		}

		/// <summary>
		/// Resolves the call expression.
		/// </summary>
		/// <param name="expression">The expression.</param>
		private void ResolveCall(FunctionCallExpression expression) {
			if (expression != null) {
				// Arguments were pushed left to right, so they are popped in reverse and then
				// flipped back. ToArray forces the pops to happen now, before the target
				// expression is popped.
				IEnumerable<LinqExpression> arguments = expression.Arguments != null && expression.Arguments.Arguments != null
														? expression.Arguments.Arguments.Select(x => this.lambdaStack.Pop().Body).Reverse().ToArray()
														: Enumerable.Empty<LinqExpression>();
				if (expression.PrimaryExpression != null) {
					// With a target expression, the target lies below the arguments and is popped
					// only after all of them.
					LinqExpression member = this.lambdaStack.Pop().Body;
					var access = LinqExpression.Call(EvaluatorHelper.CallerMethod, member, LinqExpression.Constant(expression.FunctionName.Value), LinqExpression.NewArrayInit(typeof(object), arguments));
					this.lambdaStack.Push(LinqExpression.Lambda(access, this.parameterStack.Peek()));
					return;
				}

				var call = LinqExpression.Call(EvaluatorHelper.EvaluatorMethod, LinqExpression.Constant(expression.FunctionName.Value), LinqExpression.NewArrayInit(typeof(object), arguments));
				this.lambdaStack.Push(LinqExpression.Lambda(call, this.parameterStack.Peek()));
			}
		}

		/// <summary>
		/// Resolves the aggregate expression (e.g. Sum(), Min() or Max()).
		/// </summary>
		/// <param name="expression">The expression.</param>
		private void ResolveAggregate(FunctionCallExpression expression) {
			if (expression != null) {
				IEnumerable<Func<IRuntimeEvaluationContext, object>> evaluators = expression.Arguments != null && expression.Arguments.Arguments != null
																					  ? expression.Arguments.Arguments.Select(x => this.lambdaStack.Pop().Compile()).ToArray().Reverse().Cast<Func<IRuntimeEvaluationContext, object>>()
																						: Enumerable.Empty<Func<IRuntimeEvaluationContext, object>>();
			    // The function call node itself is embedded as a constant, so the aggregator can
			    // read it at run time.
			    var aggregate = LinqExpression.Call(EvaluatorHelper.AggregatorMethod, this.parameterStack.Peek(), LinqExpression.Constant(expression), LinqExpression.NewArrayInit(typeof(Func<IRuntimeEvaluationContext, object>), evaluators.Select(LinqExpression.Constant)));
			    this.lambdaStack.Push(LinqExpression.Lambda(aggregate, this.parameterStack.Peek()));
			}
		}

		#endregion

		#region Utilities

        /// <summary>
        /// A string has its control characters removed, and a single control character becomes an
        /// empty string. Null and all other types pass through unchanged.
        /// </summary>
        protected static object CheckValue(object value) {
			if (value != null) {
				if (value is string) {
					value = GetCleanString((string)value);
				}
				else if (value is char && IsControlCharacter((char)value)) {
					value = string.Empty;
				}
			}

			return value;
		}

		/// <summary>
		/// Gets a new value from the specified value by removing all control characters except for Carriage Return, Line Feed and Tab.
		/// </summary>
		/// <param name="value">The string.</param>
		/// <returns>The clean <see cref="String"/></returns>
		protected static string GetCleanString(string value) {
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value) {
				if (!IsControlCharacter(c)) {
					sb.Append(c);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Determines whether the specified value is a control character.
		/// </summary>
		/// <param name="c">The character to determine.</param>
		/// <returns>True if the specified character is a control character; otherwise false.</returns>
		protected static bool IsControlCharacter(char c) {
			return c < Space && c != Enter && c != LineFeed && c != Tab;
		}
	}

	#endregion

	#endregion
}
