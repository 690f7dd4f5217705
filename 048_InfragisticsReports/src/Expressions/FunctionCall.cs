/*
 * Describes the functions an expression can call: a signature record with a name, kind, category,
 * return type and parameter list, plus a set of built-in aggregate functions. A plain call exposes
 * one signature, namely itself. Each aggregate class sets its own name, return type and parameters
 * in its constructor and offers two signatures: the instance itself, and a scoped variant that is
 * a new instance of the same class with a trailing "scope" parameter typed as a generic
 * IEnumerable. Parameter and return types come from DeferedType, either as a named type or as any
 * numeric type.
 */
namespace Infragistics.Reports.Expressions
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// Plain signature record; the base defaults describe a non-aggregate, non-custom function that
    /// has a single signature.
    /// </summary>
    internal class FunctionCall
    {
        public string Name { get; set; }
        public FunctionType FunctionType { get; set; }
        public FunctionCategory Category { get; set; }
        public IType ReturnType { get; set; }

        /// <summary>
        /// Parameters stays settable because every ScopedSignature replaces the list on a new
        /// instance through an object initializer.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Initialization would not be consistent with the rest of the fields")]
        public ICollection<Variable> Parameters { get; set; }

        /// <summary>
        /// Among these classes only CountIf sets this, to "true"; every other function leaves it
        /// null.
        /// </summary>
        public string DefaultArguments { get; set; }

        /// <summary>
        /// Builds a new one-element array on each read, holding this instance; aggregates override
        /// it to add a scoped overload.
        /// </summary>
        public virtual IEnumerable<FunctionCall> Signatures
        {
            get
            {
                return new FunctionCall[] { this };
            }
        }

        /// <summary>
        /// AggregateFunctionCall overrides this to true; none of these classes override IsCustom.
        /// </summary>
        public virtual bool IsAggregate
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsCustom
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Base for the built-in aggregates: its constructor marks each one as BuiltIn and Aggregate,
    /// so a subclass only supplies the name, return type and parameters.
    /// </summary>
    internal abstract class AggregateFunctionCall : FunctionCall
    {
        internal AggregateFunctionCall()
        {
            this.FunctionType = FunctionType.BuiltIn;
            this.Category = FunctionCategory.Aggregate;
        }

        /// <summary>
        /// The unscoped form is this instance, not a copy, so any change made to it also shows up
        /// in Signatures.
        /// </summary>
        public FunctionCall UnscopedSignature
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Each subclass builds a new instance on every read, so two reads return distinct objects.
        /// </summary>
        public abstract FunctionCall ScopedSignature { get; }

        /// <summary>
        /// The order is fixed, unscoped first and scoped second; for Sum that gives
        /// Sum(expression), then Sum(expression, scope).
        /// </summary>
        public override IEnumerable<FunctionCall> Signatures
        {
            get
            {
                return new FunctionCall[] { this.UnscopedSignature, this.ScopedSignature };
            }
        }

        public override bool IsAggregate
        {
            get
            {
                return true;
            }
        }
    }

    internal class FirstFunctionCall : AggregateFunctionCall
    {
        public FirstFunctionCall()
        {
            this.Name = "First";
            // Both the argument and the result are System.Object, so First puts no numeric limit
            // on its input.
            this.ReturnType = DeferedType.GetSpecificType("System.Object");
            this.Parameters = new Variable[]
            {
                new Variable()
                {
                    Name = "expression",
                    VariableType = DeferedType.GetSpecificType("System.Object")
                }
            };
        }

        public override FunctionCall ScopedSignature
        {
            get
            {
                // Union yields the current parameters first and the scope parameter last, dropping
                // any item that the default comparer finds equal to an earlier one, and ToArray
                // fixes the result. The new instance's constructor has already set the name and
                // return type, so only Parameters differs from this one.
                return new FirstFunctionCall() { Parameters = this.Parameters.Union(new Variable[]
                {
                    new Variable()
                    {
                        Name = "scope",
                        VariableType = DeferedType.GetSpecificType("System.Collections.Generic.IEnumerable`1, mscorlib")
                    }
                }).ToArray() };
            }
        }
    }

    internal class LastFunctionCall : AggregateFunctionCall
    {
        public LastFunctionCall()
        {
            this.Name = "Last";
            this.ReturnType = DeferedType.GetSpecificType("System.Object");
            this.Parameters = new Variable[]
            {
                new Variable()
                {
                    Name = "expression",
                    VariableType = DeferedType.GetSpecificType("System.Object")
                }
            };
        }

        public override FunctionCall ScopedSignature
        {
            get
            {
                // Built the same way as First.ScopedSignature and producing Last(expression,
                // scope).
                return new LastFunctionCall() { Parameters = this.Parameters.Union(new Variable[]
                {
                    new Variable()
                    {
                        Name = "scope",
                        VariableType = DeferedType.GetSpecificType("System.Collections.Generic.IEnumerable`1, mscorlib")
                    }
                }).ToArray() };
            }
        }
    }

    internal class MinFunctionCall : AggregateFunctionCall
    {
        public MinFunctionCall()
        {
            this.Name = "Min";
            // Min, like Max, declares both argument and result as System.Object rather than a
            // numeric type, unlike Sum.
            this.ReturnType = DeferedType.GetSpecificType("System.Object");
            this.Parameters = new Variable[]
            {
                new Variable()
                {
                    Name = "expression",
                    VariableType = DeferedType.GetSpecificType("System.Object")
                }
            };
        }

        public override FunctionCall ScopedSignature
        {
            get
            {
                return new MinFunctionCall() { Parameters = this.Parameters.Union(new Variable[]
                {
                    new Variable()
                    {
                        Name = "scope",
                        VariableType = DeferedType.GetSpecificType("System.Collections.Generic.IEnumerable`1, mscorlib")
                    }
                }).ToArray() };
            }
        }
    }

    internal class MaxFunctionCall : AggregateFunctionCall
    {
        public MaxFunctionCall()
        {
            this.Name = "Max";
            this.ReturnType = DeferedType.GetSpecificType("System.Object");
            this.Parameters = new Variable[]
            {
                new Variable()
                {
                    Name = "expression",
                    VariableType = DeferedType.GetSpecificType("System.Object")
                }
            };
        }

        public override FunctionCall ScopedSignature
        {
            get
            {
                return new MaxFunctionCall() { Parameters = this.Parameters.Union(new Variable[]
                {
                    new Variable()
                    {
                        Name = "scope",
                        VariableType = DeferedType.GetSpecificType("System.Collections.Generic.IEnumerable`1, mscorlib")
                    }
                }).ToArray() };
            }
        }
    }

    internal class AnyFunctionCall : AggregateFunctionCall
    {
        public AnyFunctionCall()
        {
            this.Name = "Any";
            // Takes a Boolean condition and yields a Boolean; the scoped form becomes
            // Any(condition, scope).
            this.ReturnType = DeferedType.GetSpecificType("System.Boolean");
            this.Parameters = new Variable[]
            {
                new Variable()
                {
                    Name = "condition",
                    VariableType = DeferedType.GetSpecificType("System.Boolean")
                }
            };
        }

        public override FunctionCall ScopedSignature
        {
            get
            {
                return new AnyFunctionCall() { Parameters = this.Parameters.Union(new Variable[]
                {
                    new Variable()
                    {
                        Name = "scope",
                        VariableType = DeferedType.GetSpecificType("System.Collections.Generic.IEnumerable`1, mscorlib")
                    }
                }).ToArray() };
            }
        }
    }

    internal class AllFunctionCall : AggregateFunctionCall
    {
        public AllFunctionCall()
        {
            this.Name = "All";
            // Same shape as Any: a Boolean condition goes in and a Boolean comes out.
            this.ReturnType = DeferedType.GetSpecificType("System.Boolean");
            this.Parameters = new Variable[]
            {
                new Variable()
                {
                    Name = "condition",
                    VariableType = DeferedType.GetSpecificType("System.Boolean")
                }
            };
        }

        public override FunctionCall ScopedSignature
        {
            get
            {
                return new AllFunctionCall() { Parameters = this.Parameters.Union(new Variable[]
                {
                    new Variable()
                    {
                        Name = "scope",
                        VariableType = DeferedType.GetSpecificType("System.Collections.Generic.IEnumerable`1, mscorlib")
                    }
                }).ToArray() };
            }
        }
    }

    internal class CountFunctionCall : AggregateFunctionCall
    {
        public CountFunctionCall()
        {
            this.Name = "Count";
            this.ReturnType = DeferedType.GetSpecificType("System.Int64");
            // Count takes no parameters, so its two signatures are Count() and Count(scope); with
            // the empty array, the Union in ScopedSignature yields only the scope parameter.
            this.Parameters = new Variable[] { };
        }

        public override FunctionCall ScopedSignature
        {
            get
            {
                return new CountFunctionCall() { Parameters = this.Parameters.Union(new Variable[]
                {
                    new Variable()
                    {
                        Name = "scope",
                        VariableType = DeferedType.GetSpecificType("System.Collections.Generic.IEnumerable`1, mscorlib")
                    }
                }).ToArray() };
            }
        }
    }

    internal class CountIfFunctionCall : AggregateFunctionCall
    {
        public CountIfFunctionCall()
        {
            this.Name = "CountIf";
            this.ReturnType = DeferedType.GetSpecificType("System.Int64");
            // The scoped instance is built with this constructor too, so it carries the same
            // "true" default as the unscoped one.
            this.DefaultArguments = "true";
            this.Parameters = new Variable[]
            {
                new Variable()
                {
                    Name = "condition",
                    VariableType = DeferedType.GetSpecificType("System.Boolean")
                }
            };
        }

        public override FunctionCall ScopedSignature
        {
            get
            {
                return new CountIfFunctionCall() { Parameters = this.Parameters.Union(new Variable[]
                {
                    new Variable()
                    {
                        Name = "scope",
                        VariableType = DeferedType.GetSpecificType("System.Collections.Generic.IEnumerable`1, mscorlib")
                    }
                }).ToArray() };
            }
        }
    }

    internal class CountDistinctFunctionCall : AggregateFunctionCall
    {
        public CountDistinctFunctionCall()
        {
            this.Name = "CountDistinct";
            // Accepts any object and returns Int64, the same as Count and CountIf.
            this.ReturnType = DeferedType.GetSpecificType("System.Int64");
            this.Parameters = new Variable[]
            {
                new Variable()
                {
                    Name = "expression",
                    VariableType = DeferedType.GetSpecificType("System.Object")
                }
            };
        }

        public override FunctionCall ScopedSignature
        {
            get
            {
                return new CountDistinctFunctionCall() { Parameters = this.Parameters.Union(new Variable[]
                {
                    new Variable()
                    {
                        Name = "scope",
                        VariableType = DeferedType.GetSpecificType("System.Collections.Generic.IEnumerable`1, mscorlib")
                    }
                }).ToArray() };
            }
        }
    }

    internal class SumFunctionCall : AggregateFunctionCall
    {
        public SumFunctionCall()
        {
            this.Name = "Sum";
            // Both the result and the argument use GetAnyNumericType rather than a fixed type, so
            // the concrete numeric type is left open.
            this.ReturnType = DeferedType.GetAnyNumericType();
            this.Parameters = new Variable[]
            {
                new Variable()
                {
                    Name = "expression",
                    VariableType = DeferedType.GetAnyNumericType()
                }
            };
        }

        public override FunctionCall ScopedSignature
        {
            get
            {
                return new SumFunctionCall() { Parameters = this.Parameters.Union(new Variable[]
                {
                    new Variable()
                    {
                        Name = "scope",
                        VariableType = DeferedType.GetSpecificType("System.Collections.Generic.IEnumerable`1, mscorlib")
                    }
                }).ToArray() };
            }
        }
    }

    internal class AverageFunctionCall : AggregateFunctionCall
    {
        public AverageFunctionCall()
        {
            this.Name = "Average";
            // Takes any numeric argument but always declares a System.Double result, whereas Sum's
            // result stays any-numeric.
            this.ReturnType = DeferedType.GetSpecificType("System.Double");
            this.Parameters = new Variable[]
            {
                new Variable()
                {
                    Name = "expression",
                    VariableType = DeferedType.GetAnyNumericType()
                }
            };
        }

        public override FunctionCall ScopedSignature
        {
            get
            {
                return new AverageFunctionCall() { Parameters = this.Parameters.Union(new Variable[]
                {
                    new Variable()
                    {
                        Name = "scope",
                        VariableType = DeferedType.GetSpecificType("System.Collections.Generic.IEnumerable`1, mscorlib")
                    }
                }).ToArray() };
            }
        }
    }
}
