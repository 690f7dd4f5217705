// Stands in for the expression parser of the reports assembly that no file of the first commit
// holds (the scanner and parser that drive AstBuilder). It reads the language that ExpressionTokens
// and Operators define: "=" then an expression of VB-like operators, literals (numbers, "strings",
// @"verbatim strings", 'c' characters, True/False), identifiers, member access, context scopes
// (Fields, Parameters, Global...) and function and method calls; the tree built is checked by the
// ValidatorVisitor.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Infragistics.Reports.Expressions
{
	internal class Parser
	{
		private enum Kind { End, Number, String, Char, Identifier, Symbol }

		private readonly string _text;
		private readonly IEvaluationContext _context;
		private readonly ErrorManager _errorManager = new ErrorManager();
		private readonly AstBuilder _builder = new AstBuilder();
		private int _position;
		private Token _token;
		private Kind _kind;

		private Parser(string text, IEvaluationContext context)
		{
			_text = text;
			_context = context;
		}

		public Expression Result { get; private set; }

		public IEnumerable<ExpressionError> Errors { get { return _errorManager.Errors; } }

		public static Parser ParseExpression(string expression, IEvaluationContext context)
		{
			var parser = new Parser(expression, context);
			parser.Parse();
			return parser;
		}

		#region Grammar

		private void Parse()
		{
			this.Next();
			if (!this.Accept("="))
			{
				this.Error("'=' expected");
				return;
			}
			this.ParseBinary(0);
			if (_kind != Kind.End)
				this.Error("unexpected '" + _token.val + "'");
			if (_errorManager.Errors.Count == 0)
				this.Result = _builder.Pop();
			// The built tree is checked against the context's functions, which also marks the
			// aggregate calls.
			if (this.Result != null)
				this.Result.Accept(new ValidatorVisitor(_context, _errorManager));
		}

		// Binary operators by precedence, lowest first.
		private static readonly string[][] _Levels =
		{
			new[] { ExpressionTokens.OrElse },
			new[] { ExpressionTokens.AndAlso },
			new[] { ExpressionTokens.Or },
			new[] { ExpressionTokens.Xor },
			new[] { ExpressionTokens.And },
			null, // NOT
			new[] { ExpressionTokens.Equal, ExpressionTokens.Different, ExpressionTokens.EqualOrLessThan, ExpressionTokens.EqualOrGreaterThan, ExpressionTokens.LessThan, ExpressionTokens.GreaterThan, ExpressionTokens.Like, ExpressionTokens.Is },
			new[] { ExpressionTokens.LeftShift, ExpressionTokens.RightShift },
			new[] { ExpressionTokens.Plus, ExpressionTokens.Minus },
			new[] { ExpressionTokens.Mod },
			new[] { ExpressionTokens.IntegerDivision },
			new[] { ExpressionTokens.Multiplication, ExpressionTokens.Division },
		};

		private void ParseBinary(int level)
		{
			if (level == _Levels.Length)
			{
				this.ParseUnary();
				return;
			}
			if (_Levels[level] == null)
			{
				if (this.Accept(ExpressionTokens.Not))
				{
					this.ParseBinary(level);
					var inner = _builder.Pop();
					_builder.Push(inner);
					_builder.BuildNotExpression(inner);
					return;
				}
				this.ParseBinary(level + 1);
				return;
			}
			this.ParseBinary(level + 1);
			string op;
			while ((op = this.AcceptAny(_Levels[level])) != null)
			{
				this.ParseBinary(level + 1);
				_builder.BuildBinaryExpression(op);
			}
		}

		private void ParseUnary()
		{
			if (this.Accept(ExpressionTokens.Minus))
			{
				this.ParseUnary();
				var inner = _builder.Pop();
				_builder.Push(inner);
				_builder.BuildNegationExpression(inner);
				return;
			}
			if (this.Accept(ExpressionTokens.Plus))
			{
				this.ParseUnary();
				return;
			}
			_builder.Push(this.ParsePostfix(this.ParsePrimary()));
		}

		private Expression ParsePrimary()
		{
			Token token = _token;
			switch (_kind)
			{
				case Kind.Number:
					this.Next();
					return token.val.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0 ? (Expression)AstBuilder.BuildDoubleLiteral(token) : AstBuilder.BuildIntegerLiteral(token);
				case Kind.String:
					this.Next();
					return AstBuilder.BuildStringLiteral(token);
				case Kind.Char:
					this.Next();
					return AstBuilder.BuildCharacterLiteral(token);
				case Kind.Identifier:
					this.Next();
					if (string.Equals(token.val, "TRUE", StringComparison.OrdinalIgnoreCase))
						return AstBuilder.BuildBooleanLiteral(token, true);
					if (string.Equals(token.val, "FALSE", StringComparison.OrdinalIgnoreCase))
						return AstBuilder.BuildBooleanLiteral(token, false);
					return this.ParseIdentifier(token);
			}
			if (this.Accept(ExpressionTokens.OpenParenthesis))
			{
				this.ParseBinary(0);
				var inner = _builder.Pop();
				this.Expect(ExpressionTokens.CloseParenthesis);
				return inner;
			}
			this.Error(_kind == Kind.End ? "unexpected end of expression" : "unexpected '" + token.val + "'");
			this.Next();
			return null;
		}

		/// <summary>An identifier: a function call, a context scope with members, or a member the context resolves.</summary>
		private Expression ParseIdentifier(Token token)
		{
			var identifier = (IdentifierLiteral)AstBuilder.BuildIdentifierLiteral(token);
			if (this.Peek(ExpressionTokens.OpenParenthesis))
				return AstBuilder.BuildFunctionCall(identifier, this.ParseArguments());

			var members = new List<Expression>();
			while (this.Peek(ExpressionTokens.Dot) && this.PeekIdentifierAfterDot() && !this.IsCallAfterMember())
			{
				this.Next();
				members.Add(AstBuilder.BuildIdentifierLiteral(_token));
				this.Next();
			}

			if (AstBuilder.IsContextExpression(identifier))
			{
				var access = new MemberAccessExpression();
				foreach (var member in members)
					access.AddMember(member);
				AstBuilder.SetInnerExpressionToMemberAccess(access, AstBuilder.BuildContextExpression(identifier));
				return access;
			}

			var chain = new MemberAccessExpression { InnerExpression = identifier };
			foreach (var member in members)
				chain.AddMember(member);
			return AstBuilder.BuildGlobalMemberAccessExpression(members.Count == 0 ? (Expression)identifier : chain, _context, _errorManager);
		}

		/// <summary>Method calls and member access on a value: value.Name(args) or value.Name.</summary>
		private Expression ParsePostfix(Expression value)
		{
			while (value != null && this.Peek(ExpressionTokens.Dot) && this.PeekIdentifierAfterDot())
			{
				this.Next();
				var name = (IdentifierLiteral)AstBuilder.BuildIdentifierLiteral(_token);
				this.Next();
				if (this.Peek(ExpressionTokens.OpenParenthesis))
				{
					value = AstBuilder.BuildUnaryExpression(value, AstBuilder.BuildFunctionCall(name, this.ParseArguments()));
				}
				else
				{
					var access = AstBuilder.BuildMemberAccessExpression(name);
					AstBuilder.SetInnerExpressionToMemberAccess(access, value);
					value = access;
				}
			}
			return value;
		}

		private ArgumentList ParseArguments()
		{
			var arguments = new ArgumentList();
			this.Expect(ExpressionTokens.OpenParenthesis);
			if (!this.Accept(ExpressionTokens.CloseParenthesis))
			{
				do
				{
					this.ParseBinary(0);
					arguments.Add(_builder.Pop());
				}
				while (this.Accept(","));
				this.Expect(ExpressionTokens.CloseParenthesis);
			}
			return arguments;
		}

		#endregion // Grammar

		#region Scanner

		private void Next()
		{
			while (_position < _text.Length && char.IsWhiteSpace(_text[_position]))
				_position++;

			_token = new Token { line = 1, col = _position + 1 };
			if (_position >= _text.Length)
			{
				_kind = Kind.End;
				_token.val = string.Empty;
				return;
			}

			char c = _text[_position];
			int start = _position;
			if (char.IsDigit(c))
			{
				while (_position < _text.Length && char.IsDigit(_text[_position]))
					_position++;
				if (_position + 1 < _text.Length && _text[_position] == '.' && char.IsDigit(_text[_position + 1]))
				{
					_position++;
					while (_position < _text.Length && char.IsDigit(_text[_position]))
						_position++;
				}
				if (_position < _text.Length && (_text[_position] == 'e' || _text[_position] == 'E'))
				{
					int save = _position++;
					if (_position < _text.Length && (_text[_position] == '+' || _text[_position] == '-'))
						_position++;
					if (_position < _text.Length && char.IsDigit(_text[_position]))
						while (_position < _text.Length && char.IsDigit(_text[_position]))
							_position++;
					else
						_position = save;
				}
				_kind = Kind.Number;
			}
			else if (char.IsLetter(c) || c == '_')
			{
				while (_position < _text.Length && (char.IsLetterOrDigit(_text[_position]) || _text[_position] == '_'))
					_position++;
				_kind = Kind.Identifier;
				string word = _text.Substring(start, _position - start).ToUpperInvariant();
				if (Array.IndexOf(_Keywords, word) >= 0)
				{
					_kind = Kind.Symbol;
					_token.val = word;
					return;
				}
			}
			else if (c == '"' || (c == '@' && _position + 1 < _text.Length && _text[_position + 1] == '"'))
			{
				bool verbatim = c == '@';
				_position += verbatim ? 2 : 1;
				while (true)
				{
					if (_position >= _text.Length)
					{
						this.Error("unterminated string");
						break;
					}
					char s = _text[_position++];
					if (!verbatim && s == '\\' && _position < _text.Length)
						_position++;
					else if (s == '"')
					{
						if (verbatim && _position < _text.Length && _text[_position] == '"')
							_position++;
						else
							break;
					}
				}
				_kind = Kind.String;
			}
			else if (c == '\'')
			{
				_position++;
				if (_position < _text.Length && _text[_position] == '\\')
					_position++;
				_position++;
				if (_position >= _text.Length || _text[_position] != '\'')
					this.Error("invalid character literal");
				_position++;
				_kind = Kind.Char;
			}
			else
			{
				string two = _position + 1 < _text.Length ? _text.Substring(_position, 2) : null;
				_position += two == "<>" || two == "<=" || two == ">=" || two == "<<" || two == ">>" ? 2 : 1;
				_kind = Kind.Symbol;
			}
			_token.val = _text.Substring(start, Math.Min(_position, _text.Length) - start);
		}

		private static readonly string[] _Keywords =
		{
			ExpressionTokens.Mod, ExpressionTokens.And, ExpressionTokens.Or, ExpressionTokens.Not, ExpressionTokens.Xor,
			ExpressionTokens.AndAlso, ExpressionTokens.OrElse, ExpressionTokens.Like, ExpressionTokens.Is,
		};

		private bool Peek(string symbol)
		{
			return _kind == Kind.Symbol && _token.val == symbol;
		}

		private bool PeekIdentifierAfterDot()
		{
			int p = _position;
			while (p < _text.Length && char.IsWhiteSpace(_text[p]))
				p++;
			return p < _text.Length && (char.IsLetter(_text[p]) || _text[p] == '_');
		}

		/// <summary>True when the member after the dot is followed by '(' (a method call on the value so far).</summary>
		private bool IsCallAfterMember()
		{
			int p = _position;
			while (p < _text.Length && char.IsWhiteSpace(_text[p]))
				p++;
			while (p < _text.Length && (char.IsLetterOrDigit(_text[p]) || _text[p] == '_'))
				p++;
			while (p < _text.Length && char.IsWhiteSpace(_text[p]))
				p++;
			return p < _text.Length && _text[p] == '(';
		}

		private bool Accept(string symbol)
		{
			if (!this.Peek(symbol))
				return false;
			this.Next();
			return true;
		}

		private string AcceptAny(string[] symbols)
		{
			foreach (string symbol in symbols)
			{
				if (this.Accept(symbol))
					return symbol;
			}
			return null;
		}

		private void Expect(string symbol)
		{
			if (!this.Accept(symbol))
				this.Error("'" + symbol + "' expected");
		}

		private void Error(string message)
		{
			_errorManager.SemErr(string.Format(CultureInfo.InvariantCulture, "Syntax error at {0}: {1}", _token != null ? _token.col : 0, message));
		}

		#endregion // Scanner
	}
}
