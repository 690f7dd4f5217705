using System;
using System.Linq;
using Infragistics.Reports.Engine;
using Infragistics.Reports.Expressions;
using Xunit;

namespace Reports.Tests
{
	public class ExpressionTests
	{
		// The evaluation context asks the service model for its storage and planner only when data
		// sources are involved; these expressions use none, so no service is provided.
		private class NoServices : IServiceModelManager
		{
			public void RegisterService(IEngineService engineService, Type serviceType) { }
			public void RegisterService<TService>(TService engineService) where TService : IEngineService { }
			public TService GetService<TService, TConsumer>() where TService : IEngineService { return default(TService); }
			public void Dispose() { }
		}

		private static EvaluationResult Evaluate(string text)
		{
			var context = new RuntimeEvaluationContext(new NoServices());
			var parsed = new ExpressionParser(context).ParseExpression(text);
			Assert.Empty(parsed.Errors);
			return new EvaluatorVisitor(context).Evaluate(parsed.Expression);
		}

		[Fact]
		public void ArithmeticRespectsPrecedence()
		{
			Assert.Equal(7L, Convert.ToInt64(Evaluate("=1 + 2 * 3").Value));
			Assert.Equal(9L, Convert.ToInt64(Evaluate("=(1 + 2) * 3").Value));
		}

		[Fact]
		public void ComparisonAndLogicalOperators()
		{
			Assert.Equal(true, Evaluate("=2 > 1 AND NOT (1 = 2)").Value);
			Assert.Equal("ab", Evaluate("=\"a\" + \"b\"").Value);
		}

		[Fact]
		public void ApostropheMarksLiteralTextEvenWithQuotes()
		{
			Assert.Equal("say \"hi\" \\ bye", Evaluate("'say \"hi\" \\ bye").Value);
		}

		[Fact]
		public void FunctionsReadParametersScope()
		{
			var context = new RuntimeEvaluationContext(new NoServices());
			context.AddParameter(new Parameter { Name = "Qty", ParameterType = typeof(long), SelectedValues = new object[] { 12L } });
			var parsed = new ExpressionParser(context).ParseExpression("=If(Parameters.Qty > 10, \"big\", \"small\")");
			Assert.Empty(parsed.Errors);

			Assert.Equal("big", new EvaluatorVisitor(context).Evaluate(parsed.Expression).Value);
		}

		public class Line
		{
			public double Price { get; set; }
		}

		[Fact]
		public void AggregatesRunOverTheCurrentData()
		{
			var context = new RuntimeEvaluationContext(new NoServices());
			var lines = new[] { new Line { Price = 2 }, new Line { Price = 3.5 } };
			context.OpenDataContext(new DataProcessingScheme(), lines);
			context.SetCurrentItem(lines[0]);
			var parsed = new ExpressionParser(context).ParseExpression("=Sum(Fields.Price)");
			Assert.Empty(parsed.Errors);

			Assert.Equal(5.5, Convert.ToDouble(new EvaluatorVisitor(context).Evaluate(parsed.Expression).Value));
		}

		[Fact]
		public void ParentItemOfTheOutermostDataIsNull()
		{
			var context = new RuntimeEvaluationContext(new NoServices());
			context.OpenDataContext(new DataProcessingScheme(), new[] { new Line { Price = 2 } });

			Assert.Null(context.ParentItem);
		}

		public class Greeter
		{
			public string Hello() { return "hello"; }
			public string HELLO() { return "HELLO"; }
		}

		// Function calls look methods up by name, ignoring case.
		[Fact]
		public void MethodsWhoseNamesDifferOnlyByCaseAreBothFound()
		{
			Assert.Equal(2, new TypeMetadataManager(new NoServices()).GetInstanceMethods(typeof(Greeter), "hello").Length);
		}

		[Fact]
		public void SyntaxErrorIsReported()
		{
			var parsed = new ExpressionParser(new RuntimeEvaluationContext(new NoServices())).ParseExpression("=1 +");

			Assert.NotEmpty(parsed.Errors);
		}
	}
}
