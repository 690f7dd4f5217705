/*
 * Turns report expression text into a parse result. Text starting with a single quote, or text
 * without a leading equals sign when none is required, is wrapped as a quoted string literal
 * before parsing against the evaluation context. Parser exceptions become a single ExpressionError
 * instead of propagating. The owner-keyed overload checks the context's parse cache first, and the
 * context is either given to a constructor or fetched from the service model on first use.
 */
using Infragistics.Reports.Expressions;
using System.ComponentModel.Composition;
using Infragistics.Reports.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Runtime.Serialization;

namespace Infragistics.Reports.Expressions
{
    [EngineService(typeof(IExpressionParser))]
    internal class ExpressionParser : IExpressionParser, IEngineService
    {
        private readonly IServiceModelManager _serviceModel;
        private IEvaluationContext _context;

        [ImportingConstructor]
        public ExpressionParser(IServiceModelManager serviceModel)
        {
            DataContract.NotNull(serviceModel, "serviceModel");
            _serviceModel = serviceModel;
        }

        public ExpressionParser(IEvaluationContext evaluationContext)
        {
            DataContract.NotNull(evaluationContext, "evaluationContext");
            _context = evaluationContext;


        }

        #region Members

        public ParseResult ParseExpression(string expression, bool equalSignRequired)
        {
            DataContract.NotNull(expression, "expression");

            // Only leading whitespace is trimmed, so the quote and equals sign checks see the
            // first real character.
            expression = expression.TrimStart();

            if (expression.StartsWith("'", StringComparison.OrdinalIgnoreCase))
            {
                // Backslashes are escaped before quotes so the added escapes are not doubled
                // again: 'say "hi" becomes ="say \"hi\"".
                expression = string.Format( CultureInfo.InvariantCulture, @"=""{0}""", expression.Substring(1).Replace( "\\", @"\\" ).Replace( "\"", @"\" + "\"" ) );
            }
            else if( !equalSignRequired && !expression.StartsWith( "=", StringComparison.OrdinalIgnoreCase ) )
            {
                // Plain text such as abc becomes ="abc" and so evaluates to the text itself.
                expression = string.Format( CultureInfo.InvariantCulture, @"=""{0}""", expression.Replace( "\\", @"\\" ).Replace( "\"", @"\" + "\"" ) );
            }

            ParseResult result;

            try
            {
                Parser parser = Parser.ParseExpression(expression, ParseContext);
                result = new ParseResult{ Expression = parser.Result, Errors= parser.Errors};
            }
            catch (Exception e)
            {
                ExpressionError error = new ExpressionError(SR.ParsingErrorMsg(e.GetType().FullName, e.Message), e);
                result = new ParseResult { Expression = null, Errors = Enumerable.Repeat( error, 1 ) };
            }
            return result;
        }

        public ParseResult ParseExpression(string expression)
        {
            return ParseExpression( expression, true );
        }

        public ParseResult ParseExpression(string expression, object cacheOwner)
        {
            ParseResult result;
            // Results are cached as returned, including failed parses with their errors; the
            // uncached path always requires the leading equals sign.
            if (ParseContext.ParseCache != null && ParseContext.ParseCache.TryGetValue(cacheOwner, expression, out result))
                return result;

            result = ParseExpression(expression);

            if (ParseContext.ParseCache != null)
                ParseContext.ParseCache.Add(cacheOwner, expression, result);

            return result;
        }

        public IEvaluationContext ParseContext
        {
            // Resolved lazily from the service model on first read; the context constructor sets
            // _context, so that instance never reaches the null _serviceModel.
            get { return _context ?? (_context = _serviceModel.GetService<IRuntimeEvaluationContext, IExpressionParser>()); }
            // Assigning null is ignored and keeps the current context.
            set { _context = value ?? _context; }
        }
        #endregion // Members
    }

    internal class ParseResult
    {
        internal Expression Expression { get; set; }
        internal IEnumerable<ExpressionError> Errors { get; set; }
    }
}
