using System.Collections.Generic;
using Infragistics.Reports;
using Infragistics.Reports.Engine;
using Infragistics.Reports.Expressions;
using Xunit;

namespace Reports.Tests
{
	public class ExpressionTests
	{
		private static object Evaluate(string text)
		{
			var configuration = new ServiceModelConfiguration { EngineMode = EngineMode.Local, SessionId = System.Guid.NewGuid().ToString("N"), ReportDefinition = new Report() };
			var model = ServiceModelBuilder.Setup(configuration);
			var parser = model.GetService<IExpressionParser, ExpressionTests>();
			var parsed = parser.ParseExpression(text);
			Assert.Empty(parsed.Errors);
			var result = model.GetService<IExpressionEvaluator, ExpressionTests>().Evaluate(parsed.Expression);
			return result.Value;
		}

		[Fact]
		public void ArithmeticRespectsPrecedence()
		{
			Assert.Equal(7L, System.Convert.ToInt64(Evaluate("=1 + 2 * 3")));
		}
	}
}
