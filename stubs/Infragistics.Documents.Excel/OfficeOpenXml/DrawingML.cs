// DrawingML colour and fill types of the Office Open XML layer (a:schemeClr, a:srgbClr, a:sysClr,
// the colour transforms and the fill properties) with their visitor interfaces: the members the
// first commit's Documents.Excel files use.
using System.Collections.Generic;
using System.Windows.Media;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	#region Visitors

	internal interface IEG_ColorChoiceVisitor<TArg, TResult>
	{
		TResult VisitCT_SchemeColor( CT_SchemeColor value, TArg arg );
		TResult VisitCT_SRgbColor( CT_SRgbColor value, TArg arg );
		TResult VisitCT_SysColor( CT_SysColor value, TArg arg );
	}

	internal interface IEG_FillPropertiesVisitor<TArg, TResult>
	{
		TResult VisitCT_BlipFillProperties( CT_BlipFillProperties value, TArg arg );
		TResult VisitCT_GroupFillProperties( CT_GroupFillProperties value, TArg arg );
		TResult VisitCT_NoFillProperties( CT_NoFillProperties value, TArg arg );
		TResult VisitCT_SolidFillProperties( CT_SolidFillProperties value, TArg arg );
	}

	internal interface IEG_ColorTransformVisitor<TArg, TResult>
	{
		TResult VisitColorTransform_LumMod( ColorTransform_LumMod value, TArg arg );
		TResult VisitColorTransform_LumOff( ColorTransform_LumOff value, TArg arg );
		TResult VisitColorTransform_Sat( ColorTransform_Sat value, TArg arg );
		TResult VisitColorTransform_SatMod( ColorTransform_SatMod value, TArg arg );
		TResult VisitColorTransform_SatOff( ColorTransform_SatOff value, TArg arg );
		TResult VisitColorTransform_Shade( ColorTransform_Shade value, TArg arg );
		TResult VisitColorTransform_Tint( ColorTransform_Tint value, TArg arg );
	}

	#endregion // Visitors

	#region Colour choices

	internal abstract class EG_ColorChoice
	{
		private readonly List<ColorTransform> _colorTransforms = new List<ColorTransform>();

		public List<ColorTransform> ColorTransforms
		{
			get { return _colorTransforms; }
		}

		public abstract TResult Accept<TArg, TResult>( IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg arg );
	}

	internal class CT_SchemeColor : EG_ColorChoice
	{
		public ST_SchemeColorVal Value { get; set; }

		public override TResult Accept<TArg, TResult>( IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitCT_SchemeColor( this, arg );
		}
	}

	internal class CT_SRgbColor : EG_ColorChoice
	{
		public Color Value { get; set; }

		public override TResult Accept<TArg, TResult>( IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitCT_SRgbColor( this, arg );
		}
	}

	internal class CT_SysColor : EG_ColorChoice
	{
		public ST_SystemColorVal Value { get; set; }

		public override TResult Accept<TArg, TResult>( IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitCT_SysColor( this, arg );
		}
	}

	internal enum ST_SchemeColorVal
	{
		bg1,
		tx1,
		bg2,
		tx2,
		accent1,
		accent2,
		accent3,
		accent4,
		accent5,
		accent6,
		hlink,
		folHlink,
		phClr,
		dk1,
		lt1,
		dk2,
		lt2,
	}

	/// <summary>
	/// The a:sysClr values; "bu" stands before each schema name.
	/// </summary>
	internal enum ST_SystemColorVal
	{
		buScrollBar,
		buBackground,
		buActiveCaption,
		buInactiveCaption,
		buMenu,
		buWindow,
		buWindowFrame,
		buMenuText,
		buWindowText,
		buCaptionText,
		buActiveBorder,
		buInactiveBorder,
		buAppWorkspace,
		buHighlight,
		buHighlightText,
		buBtnFace,
		buBtnShadow,
		buGrayText,
		buBtnText,
		buInactiveCaptionText,
		buBtnHighlight,
		bu3dDkShadow,
		bu3dLight,
		buInfoText,
		buInfoBk,
		buHotLight,
		buGradientActiveCaption,
		buGradientInactiveCaption,
		buMenuHighlight,
		buMenuBar,
	}

	#endregion // Colour choices

	#region Colour transforms

	/// <summary>
	/// A colour transform; Value is the schema's percentage (1/1000 %) divided by 1000.
	/// </summary>
	internal abstract class ColorTransform
	{
		public short Value { get; set; }

		public abstract TResult Accept<TArg, TResult>( IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg arg );
	}

	internal class ColorTransform_LumMod : ColorTransform
	{
		public override TResult Accept<TArg, TResult>( IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitColorTransform_LumMod( this, arg );
		}
	}

	internal class ColorTransform_LumOff : ColorTransform
	{
		public override TResult Accept<TArg, TResult>( IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitColorTransform_LumOff( this, arg );
		}
	}

	internal class ColorTransform_Sat : ColorTransform
	{
		public override TResult Accept<TArg, TResult>( IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitColorTransform_Sat( this, arg );
		}
	}

	internal class ColorTransform_SatMod : ColorTransform
	{
		public override TResult Accept<TArg, TResult>( IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitColorTransform_SatMod( this, arg );
		}
	}

	internal class ColorTransform_SatOff : ColorTransform
	{
		public override TResult Accept<TArg, TResult>( IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitColorTransform_SatOff( this, arg );
		}
	}

	internal class ColorTransform_Shade : ColorTransform
	{
		public override TResult Accept<TArg, TResult>( IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitColorTransform_Shade( this, arg );
		}
	}

	internal class ColorTransform_Tint : ColorTransform
	{
		public override TResult Accept<TArg, TResult>( IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitColorTransform_Tint( this, arg );
		}
	}

	#endregion // Colour transforms

	#region Fill properties

	internal abstract class EG_FillProperties
	{
		public abstract TResult Accept<TArg, TResult>( IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg arg );
	}

	internal class CT_BlipFillProperties : EG_FillProperties
	{
		public override TResult Accept<TArg, TResult>( IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitCT_BlipFillProperties( this, arg );
		}
	}

	internal class CT_GroupFillProperties : EG_FillProperties
	{
		public override TResult Accept<TArg, TResult>( IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitCT_GroupFillProperties( this, arg );
		}
	}

	internal class CT_NoFillProperties : EG_FillProperties
	{
		public override TResult Accept<TArg, TResult>( IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitCT_NoFillProperties( this, arg );
		}
	}

	internal class CT_SolidFillProperties : EG_FillProperties
	{
		public EG_ColorChoice Value { get; set; }

		public override TResult Accept<TArg, TResult>( IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg arg )
		{
			return visitor.VisitCT_SolidFillProperties( this, arg );
		}
	}

	#endregion // Fill properties
}
