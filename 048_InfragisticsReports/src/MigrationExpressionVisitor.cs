/*
 * Rewrites a report expression tree into a migrated form by rebuilding every node bottom-up on a
 * stack. Each VisitLeave pops its already-rebuilt children and pushes a new or reused node, so
 * after a full walk the remaining entry is the result. Current and Parent context references and
 * CurrentDataContext accesses become member accesses under the Fields context, and aggregation
 * calls get an explicit DataSources argument. Field references outside any aggregation are wrapped
 * in First over the report data source. RequiredMigration records whether any rewrite happened,
 * and Warnings collects notes about dropped operands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Reports.Expressions;
using System.Reflection;

namespace Infragistics.Reports
{
    internal class MigrationExpressionVisitor : ExpressionVisitorBase
    {
        /// <summary>
        /// Aggregation function names, stored upper-cased so the ToUpperInvariant lookups are
        /// case-insensitive. A call counts as an aggregation only if its name is here and it has
        /// one or two arguments.
        /// </summary>
        private ISet<string> _aggregationFunctions = new HashSet<string>();
        /// <summary>
        /// Upper-cased names of report-wide values. A bare member access whose first member is one
        /// of these is pushed unchanged and never wrapped in First.
        /// </summary>
        private ISet<string> _globalTokens = new HashSet<string>();
        /// <summary>
        /// Upper-cased constant names (E, PI and the names of DateTime's public static properties),
        /// exempt from rewriting like the global tokens and parameters.
        /// </summary>
        private ISet<string> _variableTokens = new HashSet<string>();

        /// <summary>
        /// Member accesses currently being visited, pushed on enter and popped on leave. This lets
        /// a ContextExpression tell whether it is the inner expression of the innermost enclosing
        /// access.
        /// </summary>
        private Stack<MemberAccessExpression> _visitedExpressions = new Stack<MemberAccessExpression>();

        /// <summary>
        /// Data source in scope for the node being visited. When it is empty, there is no enclosing
        /// aggregation and no starting data source, and field references get wrapped in First over
        /// the report data source.
        /// </summary>
        private Stack<string> _currentDataSourceStack;
        /// <summary>
        /// Rebuilt nodes waiting for their parent. Children are pushed left to right, so every
        /// parent pops its rightmost child first.
        /// </summary>
        private Stack<Expression> _expressionsStack = new Stack<Expression>();
        /// <summary>
        /// When this is null, no First wrapping and no implicit DataSources argument is ever added.
        /// </summary>
        private string _reportDataSource;
        /// <summary>
        /// Upper-cased parameter names; a bare member access naming one is left untouched.
        /// </summary>
        private ISet<string> _parameters;

        public bool RequiredMigration
        {
            get;
            private set;
        }

        public Expression Result
        {
            get
            {
                // A Stack enumerates from the top, so this returns the most recently pushed node,
                // or null if nothing has been visited yet.
                return _expressionsStack.FirstOrDefault();
            }
        }

        /// <summary>
        /// parameters must not be null because it is projected with Select. A non-null
        /// currentDataSource seeds the data-source stack, so top-level field references count as
        /// already in scope and are not wrapped.
        /// </summary>
        public MigrationExpressionVisitor(string currentDataSource, string reportDataSource, ISet<string> parameters)
        {
            // Aggregation functions registration
            _aggregationFunctions.Add(new FirstFunctionCall().Name.ToUpperInvariant());
            _aggregationFunctions.Add(new LastFunctionCall().Name.ToUpperInvariant());
            _aggregationFunctions.Add(new SumFunctionCall().Name.ToUpperInvariant());
            _aggregationFunctions.Add(new AnyFunctionCall().Name.ToUpperInvariant());
            _aggregationFunctions.Add(new AllFunctionCall().Name.ToUpperInvariant());
            _aggregationFunctions.Add(new CountFunctionCall().Name.ToUpperInvariant());
            _aggregationFunctions.Add(new CountIfFunctionCall().Name.ToUpperInvariant());
            _aggregationFunctions.Add(new CountDistinctFunctionCall().Name.ToUpperInvariant());
            _aggregationFunctions.Add(new AverageFunctionCall().Name.ToUpperInvariant());
            _aggregationFunctions.Add(new MinFunctionCall().Name.ToUpperInvariant());
            _aggregationFunctions.Add(new MaxFunctionCall().Name.ToUpperInvariant());
            
            // Global tokens registration
            _globalTokens.Add("TotalPages".ToUpperInvariant());
            _globalTokens.Add("CurrentPage".ToUpperInvariant());
            _globalTokens.Add("ExecutionStartTime".ToUpperInvariant());
            _globalTokens.Add("ExecutionEndTime".ToUpperInvariant());
            _globalTokens.Add("ExecutionTime".ToUpperInvariant());
            _globalTokens.Add("UserId".ToUpperInvariant());
            _globalTokens.Add("Culture".ToUpperInvariant());
            _globalTokens.Add("CultureResolver".ToUpperInvariant());

            _variableTokens.Add("E".ToUpperInvariant());
            _variableTokens.Add("PI".ToUpperInvariant());
            // GetProperties returns only properties, so DateTime's static properties such as Now
            // and Today are added, but its static fields are not.
            foreach (var constant in GetStaticConstantsExcept(typeof(DateTime)))
                _variableTokens.Add(constant.ToUpperInvariant());

            _currentDataSourceStack = new Stack<string>();
            if (currentDataSource != null)
                _currentDataSourceStack.Push(currentDataSource);

            _reportDataSource = reportDataSource;
            // Upper-casing matches the lookup in VisitLeave(MemberAccessExpression), so a
            // parameter is recognised regardless of case.
            _parameters = new HashSet<string>(parameters.Select(p => p.ToUpperInvariant()));

            Warnings = new List<string>();

            RequiredMigration = false;
        }

        public List<string> Warnings
        {
            get;
            private set;
        }

        public override void VisitLeave(AddExpression expression)
        {
            // The right operand was pushed last, so it is popped first; the same order applies to
            // every binary node below.
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new AddExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(AndExpression expression)
        {
            DataContract.NotNull(expression, "expression");

            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            // Only the operands are rebuilt, so the short-circuit flag is copied from the original
            // node.
            _expressionsStack.Push(new AndExpression
            {
                ShortCircuit = expression.ShortCircuit,
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(ArgumentList expression)
        {
            DataContract.NotNull(expression, "expression");

            var elements = new List<Expression>();
            // Exactly as many entries are popped as the original list had arguments. Each argument
            // is expected to have pushed exactly one rebuilt node.
            for (int i = 0; i < expression.Arguments.Count(); i++)
            {
                // Inserting at index 0 restores the original order. For arguments a, b, c pushed
                // in that order, the pops return c, b, a and the list ends as [a, b, c].
                elements.Insert(0, _expressionsStack.Pop());
            }

            _expressionsStack.Push(new ArgumentList { Arguments = elements });
        }

        public override void VisitLeave(BooleanLiteral expression)
        {
            // Literals have no children and are pushed as they are, so the same instance appears
            // in the result.
            _expressionsStack.Push(expression);
        }

        public override void VisitLeave(CharacterLiteral expression)
        {
            _expressionsStack.Push(expression);
        }

        public override void VisitLeave(ContextExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            // When this context is the inner expression of the access being visited, it is pushed
            // unchanged. VisitLeave(MemberAccessExpression) then pops it and rewrites the whole
            // access at once.
            if (_visitedExpressions.Any() && _visitedExpressions.Peek().InnerExpression == expression)
            {
                _expressionsStack.Push(expression);
                return;
            }

            MemberAccessExpression memberAccessExpression;
            // A standalone Current context becomes Fields.DataSources and a Parent context becomes
            // Fields.Parent. Any other scope passes through unchanged.
            if (expression.Scope == ContextScope.Current)
            {
                memberAccessExpression = MakeFieldMemberAccessExpression("DataSources");
                RequiredMigration = true;
            }
            else if (expression.Scope == ContextScope.Parent)
            {
                memberAccessExpression = MakeFieldMemberAccessExpression("Parent");
                RequiredMigration = true;
            }
            else
            {
                _expressionsStack.Push(expression);
                return;
            }

            // With no enclosing data source and a report data source set, the rewritten reference
            // is wrapped as First(reference, DataSources.<report>).
            if (!_currentDataSourceStack.Any() && _reportDataSource != null)
            {
                RequiredMigration = true;
                _expressionsStack.Push(MakeAggregationExpression(memberAccessExpression));
            }
            else
            {
                _expressionsStack.Push(memberAccessExpression);
            }
        }

        public override void VisitLeave(DifferentExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new DifferentExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(DivideExpression expression)
        {
            DataContract.NotNull(expression, "expression");

            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            // The integer-division flag is rebuilt from the original operator, so an integer
            // division stays one after migration.
            _expressionsStack.Push(new DivideExpression(expression.Operator == Operators.IntegerDivision)
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(DoubleLiteral expression)
        {
            _expressionsStack.Push(expression);
        }

        public override void VisitLeave(EqualExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new EqualExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(EqualOrGreaterThanExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new EqualOrGreaterThanExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(EqualOrLessThanExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new EqualOrLessThanExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(FunctionCallExpression expression)
        {
            DataContract.NotNull(expression, "expression");

            // The name comes from the original node; only the argument list and primary expression
            // are taken from the stack.
            string functionName = expression.FunctionName.Value;
            IList<Expression> args;
            // With no argument list, nothing was pushed for it, so nothing is popped here.
            // Otherwise the rebuilt ArgumentList sits on top, above the primary expression, which
            // is popped after it.
            if (expression.Arguments == null)
            {
                args = new List<Expression>();
            }
            else
            {
                var list = _expressionsStack.Pop() as ArgumentList;
                args = list.Arguments;
            }

            Expression primary = null;
            if (expression.PrimaryExpression != null)
            {
                primary = _expressionsStack.Pop();
            }
            // This pop pairs with the push in VisitEnter(FunctionCallExpression). When that method
            // pushed nothing, the stack was empty and is still empty, so nothing is popped here.
            if (_aggregationFunctions.Contains(functionName.ToUpperInvariant()) && (args.Count > 0) && (args.Count <= 2))
            {
                // Popping before the checks below makes them see the enclosing scope rather than
                // this call's own data source.
                if (_currentDataSourceStack.Any())
                    _currentDataSourceStack.Pop();

                // This is computed before Count's operand is removed, so Count(x, "Orders") is
                // still treated as having a data source argument.
                bool dsPassed = (args.Count == 2);
                // Count's first operand is dropped, and the warning carries that operand
                // serialized from the original node, not the rewritten one. For example, a
                // top-level Count(Fields.Id) with report data source "Orders" becomes Count(),
                // then Count(DataSources.Orders) below.
                if (args.Count >= 1 && String.Compare(functionName, "Count", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    var expr = expression.Arguments.Arguments[0];
                    var serializer = new ExpressionSerializer(false);
                    expr.Accept(serializer);
                    Warnings.Add(SR.MigrationWarningRemovedOperandOfCount(serializer.Result));
                    args.RemoveAt(0);
                    RequiredMigration = true;
                }

                if (dsPassed)
                {
                    // Only a string literal is converted. For example, "Orders" is removed and
                    // DataSources.Orders is appended at the end of the list; any other second
                    // argument is kept as it is.
                    StringLiteral dataSource = args.Last() as StringLiteral;
                    if (dataSource != null)
                    {
                        args.Remove(dataSource);
                        args.Add(MakeDataSourceMemberAccessExpression(dataSource.Value));
                        RequiredMigration = true;
                    }
                }
                else
                {
                    // Without a data source argument and with no enclosing scope, the report data
                    // source is appended explicitly. A top-level Sum(Fields.Amount) with report
                    // "Orders" becomes Sum(Fields.Amount, DataSources.Orders); the inner field is
                    // not wrapped because VisitEnter had pushed "Orders".
                    if (!_currentDataSourceStack.Any() && _reportDataSource != null)
                    {
                        args.Add(MakeDataSourceMemberAccessExpression(_reportDataSource));
                        RequiredMigration = true;
                    }

                }
            }

            // Non-aggregation calls are rebuilt too, so they carry any rewrites made inside their
            // arguments.
            _expressionsStack.Push(new FunctionCallExpression
            {
                FunctionName = expression.FunctionName,
                Arguments = new ArgumentList { Arguments = args },
                PrimaryExpression = primary
            });
        }

        public override void VisitLeave(GreaterThanExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new GreaterThanExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(IdentifierLiteral expression)
        {
            _expressionsStack.Push(expression);
        }

        public override void VisitLeave(IntegerLiteral expression)
        {
            _expressionsStack.Push(expression);
        }

        public override void VisitLeave(IsExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new IsExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(LeftShiftExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new LeftShiftExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(LessThanExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new LessThanExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(LikeExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new LikeExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(MemberAccessExpression expression)
        {
            DataContract.NotNull(expression, "expression");

            // This balances the push in VisitEnter(MemberAccessExpression). Contexts visited after
            // this point no longer compare against this access.
            _visitedExpressions.Pop();

            MemberAccessExpression ret;
            var members = new List<Expression>();
            // The members were pushed after the inner expression, so they are popped first and
            // reinserted at the front to keep their order.
            for (int i = 0; i < expression.Members.Count; i++)
            {
                members.Insert(0, _expressionsStack.Pop());
            }
            ContextExpression innerExpr = null;
            if (expression.InnerExpression != null)
            {
                // If the rebuilt inner expression is not a ContextExpression, innerExpr stays null
                // and the access is handled like one with no inner context.
                innerExpr = (_expressionsStack.Pop() as ContextExpression);
            }

            if (innerExpr != null)
            {
                // Current.X becomes Fields.DataSources.X, and Parent.X becomes Fields.Parent.X,
                // with the original members appended after the new identifier.
                if (innerExpr.Scope == ContextScope.Current)
                {
                    RequiredMigration = true;
                    ret = MakeFieldMemberAccessExpression("DataSources");
                    foreach (var member in members)
                    {
                        ret.Members.Add(member);
                    }
                }
                else if (innerExpr.Scope == ContextScope.Parent)
                {
                    RequiredMigration = true;
                    ret = MakeFieldMemberAccessExpression("Parent");
                    foreach (var member in members)
                    {
                        ret.Members.Add(member);
                    }
                }
                else if (innerExpr.Scope == ContextScope.Fields)
                {
                    // Fields accesses keep their shape but can still be wrapped in First below.
                    ret = new MemberAccessExpression { InnerExpression = innerExpr, Members = members };
                }
                else
                {
                    // Accesses under any other context scope are pushed unchanged and never
                    // wrapped.
                    _expressionsStack.Push(new MemberAccessExpression { InnerExpression = innerExpr, Members = members });
                    return;
                }
            }
            else
            {
                var memberIdLit = members.FirstOrDefault() as IdentifierLiteral;
                if (memberIdLit == null)
                {
                    // Without a leading identifier there is nothing to classify, so the access is
                    // kept without wrapping.
                    _expressionsStack.Push(new MemberAccessExpression { Members = members });
                    return;
                }
                if (String.Compare(memberIdLit.Value, "CurrentDataContext", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // CurrentDataContext.X gets a Fields inner context. CurrentDataContext itself
                    // stays as the first member.
                    ret = new MemberAccessExpression();
                    ret.InnerExpression = new ContextExpression(ContextScope.Fields);
                    ret.Members = members;
                    RequiredMigration = true;
                }
                else if (_globalTokens.Contains(memberIdLit.Value.ToUpperInvariant()) || _variableTokens.Contains(memberIdLit.Value.ToUpperInvariant()) || _parameters.Contains(memberIdLit.Value.ToUpperInvariant()))
                {
                    // Global tokens, constants and parameters are report-wide values, so they are
                    // never wrapped in First.
                    _expressionsStack.Push(new MemberAccessExpression { Members = members });
                    return;
                }
                else
                {
                    ret = new MemberAccessExpression { Members = members };
                }
            }

            // The same wrapping rule applies as for standalone contexts. A top-level Fields.Amount
            // with report "Orders" becomes First(Fields.Amount, DataSources.Orders).
            if (!_currentDataSourceStack.Any() && _reportDataSource != null)
            {
                RequiredMigration = true;

                _expressionsStack.Push(MakeAggregationExpression(ret));
                return;
            }

            _expressionsStack.Push(ret);
        }

        public override void VisitLeave(ModulusExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new ModulusExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(MultiplyExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new MultiplyExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(NegationExpression expression)
        {
            // Unary nodes have a single child, so exactly one entry is popped.
            var operand = _expressionsStack.Pop();
            _expressionsStack.Push(new NegationExpression
            {
                InternalExpression = operand
            });
        }

        public override void VisitLeave(NotExpression expression)
        {
            var operand = _expressionsStack.Pop();
            _expressionsStack.Push(new NotExpression
            {
                InternalExpression = operand
            });
        }

        public override void VisitLeave(OrExpression expression)
        {
            DataContract.NotNull(expression, "expression");

            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new OrExpression
            {
                ShortCircuit = expression.ShortCircuit,
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(RightShiftExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new RightShiftExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(StringLiteral expression)
        {
            _expressionsStack.Push(expression);
        }

        public override void VisitLeave(SubstractExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new SubstractExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        public override void VisitLeave(XorExpression expression)
        {
            var right = _expressionsStack.Pop();
            var left = _expressionsStack.Pop();
            _expressionsStack.Push(new XorExpression
            {
                LeftOperand = left,
                RightOperand = right
            });
        }

        /// <summary>
        /// Runs before the call's arguments are visited and pushes the data source they are
        /// evaluated against. It uses the value of a string-literal second argument, otherwise
        /// repeats the enclosing data source, otherwise uses the report data source.
        /// </summary>
        public override void VisitEnter(FunctionCallExpression expression)
        {
            DataContract.NotNull(expression, "expression");

            IList<Expression> args;
            if (expression.Arguments == null || expression.Arguments.Arguments == null)
            {
                args = new List<Expression>();
            }
            else
            {
                args = expression.Arguments.Arguments;
            }
            if (_aggregationFunctions.Contains(expression.FunctionName.Value.ToUpperInvariant()) && (args.Count > 0) && (args.Count <= 2))
            {
                if (args.Count == 2)
                {
                    var dataSource = args[1] as StringLiteral;
                    // A non-literal second argument pushes null. This still makes the stack
                    // non-empty, so fields nested inside are not wrapped.
                    _currentDataSourceStack.Push(dataSource != null ? dataSource.Value : null);
                }
                else
                {
                    if (_currentDataSourceStack.Any())
                    {
                        // Repeating the top keeps the push count equal to the pops in
                        // VisitLeave(FunctionCallExpression) while keeping the same scope.
                        _currentDataSourceStack.Push(_currentDataSourceStack.Peek());
                    }
                    else if (_reportDataSource != null)
                    {
                        _currentDataSourceStack.Push(_reportDataSource);
                    }
                }
            }
        }

        public override void VisitEnter(MemberAccessExpression expression)
        {
            // Recorded so a ContextExpression visited inside this access can recognise itself as
            // its inner expression.
            _visitedExpressions.Push(expression);
        }

        /// <summary>
        /// Returns the names of the type's public static properties, skipping those in blackList
        /// case-insensitively. The constructor passes no blackList, so every such name is returned.
        /// </summary>
        private static IEnumerable<string> GetStaticConstantsExcept(Type type, params string[] blackList)
        {
            return (from property in type.GetProperties(BindingFlags.Public | BindingFlags.Static)
                    where !blackList.Contains(property.Name, StringComparer.OrdinalIgnoreCase)
                    select property.Name);
        }

        /// <summary>
        /// Builds Fields.&lt;fieldName&gt;: a member access with a Fields context as its inner
        /// expression and a single identifier member.
        /// </summary>
        private static MemberAccessExpression MakeFieldMemberAccessExpression(string fieldName)
        {
            MemberAccessExpression ret = new MemberAccessExpression();
            var identifier = new IdentifierLiteral { Value = fieldName };
            var innerExpr = new ContextExpression(ContextScope.Fields);
            ret.InnerExpression = innerExpr;
            ret.Members.Add(identifier);
            return ret;
        }

        /// <summary>
        /// Builds DataSources.&lt;dataSourceName&gt;, the form used as an explicit data source
        /// argument to aggregation calls.
        /// </summary>
        private static MemberAccessExpression MakeDataSourceMemberAccessExpression(string dataSourceName)
        {
            MemberAccessExpression ret = new MemberAccessExpression();
            var dataSource = new IdentifierLiteral { Value = dataSourceName };
            var innerExpr = new ContextExpression(ContextScope.DataSources);
            ret.InnerExpression = innerExpr;
            ret.Members.Add(dataSource);
            return ret;
        }

        /// <summary>
        /// Builds First(&lt;access&gt;, DataSources.&lt;report&gt;) from the given access's inner
        /// expression and members. Callers use it only after checking that _reportDataSource is not
        /// null.
        /// </summary>
        private FunctionCallExpression MakeAggregationExpression(MemberAccessExpression expression)
        {
            FunctionCallExpression ret = new FunctionCallExpression { FunctionName = new IdentifierLiteral { Value = "First" }, Arguments = new ArgumentList() };
            var memberAccess = new MemberAccessExpression();
            memberAccess.InnerExpression = expression.InnerExpression;
            memberAccess.Members = expression.Members;
            ret.Arguments.Add(memberAccess);
            var dataSource = new MemberAccessExpression();
            dataSource.InnerExpression = new ContextExpression(ContextScope.DataSources);
            dataSource.Members.Add(new IdentifierLiteral { Value = _reportDataSource });
            ret.Arguments.Add(dataSource);
            return ret;
        }
    }
}
