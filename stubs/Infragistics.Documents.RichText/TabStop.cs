// Written for the rich-text document model's missing TabStop (with its alignment and leader) and TableColumn, the
// items of 063's TabStopCollection and TableColumnsCollection.
using System;

namespace Infragistics.Documents.RichText
{
	public enum TabStopAlignment
	{
		Start,
		Center,
		End,
		Decimal,
	}

	/// <summary>
	/// The characters that fill the space before a tab stop.
	/// </summary>
	public enum TabStopLeader
	{
		None,
		Dot,
		Hyphen,
		Underscore,
	}

	/// <summary>
	/// A tab stop: position, alignment and leader.
	/// </summary>
	public struct TabStop : IEquatable<TabStop>
	{
		private readonly Extent _position;
		private readonly TabStopAlignment _alignment;
		private readonly TabStopLeader _leader;

		public TabStop(Extent position, TabStopAlignment alignment = TabStopAlignment.Start, TabStopLeader leader = TabStopLeader.None)
		{
			_position = position;
			_alignment = alignment;
			_leader = leader;
		}

		public Extent Position { get { return _position; } }

		public TabStopAlignment Alignment { get { return _alignment; } }

		public TabStopLeader Leader { get { return _leader; } }

		public bool Equals(TabStop other)
		{
			return _position == other._position && _alignment == other._alignment && _leader == other._leader;
		}

		public override bool Equals(object obj)
		{
			return obj is TabStop && this.Equals((TabStop)obj);
		}

		public override int GetHashCode()
		{
			return _position.GetHashCode() ^ ((int)_alignment << 8) ^ ((int)_leader << 16);
		}

		public static bool operator ==(TabStop x, TabStop y) { return x.Equals(y); }
		public static bool operator !=(TabStop x, TabStop y) { return !x.Equals(y); }
	}

	/// <summary>
	/// A column of a table grid.
	/// </summary>
	public class TableColumn : RichTextObjectBase
	{
		private Extent? _width;

		/// <summary>
		/// Gets or sets the width of the column; null when not set.
		/// </summary>
		public Extent? Width
		{
			get
			{
				return _width;
			}
			set
			{
				this.VerifyIsMutable();
				if (_width != value)
				{
					_width = value;
					this.OnPropertyChanged(StorageProps.Width, null);
				}
			}
		}

		internal override RichTextObjectBase.StorageProps.Info PropsInfo { get { return StorageProps.Info.Instance; } }

		internal static class StorageProps
		{
			internal const int Width = 0x00;

			internal class Info : RichTextObjectBase.StorageProps.Info
			{
				internal static readonly Info Instance = new Info();

				internal override RichTextObjectBase CreateNew() { return new TableColumn(); }
				internal override PropertyResolverBase CreateResolver(object target) { return new PropertyResolver<TableColumn>((TableColumn)target); }

				protected override void Initialize(IMap<int, StoragePropsInfo.PropInfo> map)
				{
					base.Initialize(map);

					var props = new StoragePropsInfo.PropInfo[]
					{
						CreateProp<Extent?, TableColumn>(Width, "Width", i => i.Width, (i, v) => { i.Width = v; return true; }),
					};
					StoragePropsInfo.FillMap(props, map);
				}
			}
		}
	}
}
