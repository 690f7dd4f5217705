/*
 * Wraps a single constructor as a compiled delegate so it can be invoked without reflection each
 * time. It also records the constructor's parameter types, which the caller must supply values
 * for.
 */
namespace Infragistics.Models.Data.Adapters
{
    using System;
    using System.Linq.Expressions;
    using System.Reflection;

    internal class ConstructorEntry
    {
        public ConstructorEntry(ConstructorInfo info)
        {
            var pms = info.GetParameters();
            _parameters = new Type[pms.Length];
            for(var i = 0; i < pms.Length; i++) _parameters[i] = pms[i].ParameterType;

            ParameterExpression[] paramExpr = new ParameterExpression[_parameters.Length];
            // For a constructor taking (string, int) this builds (p0, p1) => new X(p0, p1), with
            // p0 typed string and p1 typed int. It is compiled once here, at construction.
            for (int i = 0; i < _parameters.Length; i++) paramExpr[i] = Expression.Parameter(_parameters[i], "p" + i);

            _constructor = Expression.Lambda(Expression.New(info, paramExpr), paramExpr).Compile();
        }

        public Delegate Constructor { get { return _constructor; } }
        private readonly Delegate _constructor;

        public Type[] Parameters { get { return _parameters; } }
        private readonly Type[] _parameters;

        internal object[] PreallocArguments
        {
            get
            {
                // Allocated on first use with one slot per parameter; every later call returns the
                // same array, so callers that share this entry also share its contents.
                if (_arguments == null) _arguments = new object[_parameters.Length];
                return _arguments;
            }
        }
        private object[] _arguments;
    }
}
