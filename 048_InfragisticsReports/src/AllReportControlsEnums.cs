namespace Infragistics.Reports
{
	using System.CodeDom.Compiler;
	using System.ComponentModel;

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal enum ImageSizing
	{
		FitProportional = (int)0,
		Fit = (int)1,
		Clip = (int)2,
	}

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal enum ImageSource
	{
		External = (int)0,
		Embedded = (int)1,
		Database = (int)2,
	}

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal enum LineStyle
	{
		Solid = (int)0,
		Dash = (int)1,
		DashDot = (int)2,
		DashDotDot = (int)3,
		Dot = (int)4,
	}

    public enum MeasurementType
    {
        RegionDependent,
        Inches,
        Centimeters,
        Millimeters,
        Pixels,
        Points,
        Twips
    }

    public enum Unit
    {
        [DisplayName("pt")]
        Points = 0,

        [DisplayName("px")]
        Pixels = 1,

        [DisplayName("cm")]
        Centimeters = 2,

        [DisplayName("mm")]
        Millimeters = 3,

        [DisplayName("in")]
        Inches = 4,

        [DisplayName("twip")]
        Twips = 5
    }

	internal enum MetricCategory
	{
		PaperSizeMetric = (int)0,
		ItemBoundsMetric = (int)1,
		FontSizeMetric = (int)2,
		ThicknessMetric = (int)3,
	}

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal enum PaperKind
	{
		A2 = (int)0,
		A3 = (int)1,
		A3Extra = (int)2,
		A3ExtraTransverse = (int)3,
		A3Rotated = (int)4,
		A3Transverse = (int)5,
		A4 = (int)6,
		A4Extra = (int)7,
		A4Plus = (int)8,
		A4Rotated = (int)9,
		A4Small = (int)10,
		A4Transverse = (int)11,
		A5 = (int)12,
		A5Extra = (int)13,
		A5Rotated = (int)14,
		A5Transverse = (int)15,
		A6 = (int)16,
		A6Rotated = (int)17,
		Aplus = (int)18,
		B4 = (int)19,
		B4Envelope = (int)20,
		B4JisRotated = (int)21,
		B5 = (int)22,
		B5Envelope = (int)23,
		B5Extra = (int)24,
		B5JisRotated = (int)25,
		B5Transverse = (int)26,
		B6Envelope = (int)27,
		B6Jis = (int)28,
		B6JisRotated = (int)29,
		BPlus = (int)30,
		C3Envelope = (int)31,
		C4Envelope = (int)32,
		C5Envelope = (int)33,
		C65Envelope = (int)34,
		C6Envelope = (int)35,
		Csheet = (int)36,
		Custom = (int)37,
		DLEnvelope = (int)38,
		Dsheet = (int)39,
		Esheet = (int)40,
		Executive = (int)41,
		Folio = (int)42,
		GermanLegalFanfold = (int)43,
		GermanStandardFanfold = (int)44,
		InviteEnvelope = (int)45,
		IsoB4 = (int)46,
		ItalyEnvelope = (int)47,
		JapaneseDoublePostcard = (int)48,
		JapaneseDoublePostcardRotated = (int)49,
		JapaneseEnvelopeChouNumber3 = (int)50,
		JapaneseEnvelopeChouNumber3Rotated = (int)51,
		JapaneseEnvelopeChouNumber4 = (int)52,
		JapaneseEnvelopeChouNumber4Rotated = (int)53,
		JapaneseEnvelopeKakuNumber2 = (int)54,
		JapaneseEnvelopeKakuNumber2Rotated = (int)55,
		JapaneseEnvelopeKakuNumber3 = (int)56,
		JapaneseEnvelopeKakuNumber3Rotated = (int)57,
		JapaneseEnvelopeYouNumber4 = (int)58,
		JapaneseEnvelopeYouNumber4Rotated = (int)59,
		JapanesePostcard = (int)60,
		JapanesePostcardRotated = (int)61,
		Ledger = (int)62,
		Legal = (int)63,
		LegalExtra = (int)64,
		Letter = (int)65,
		LetterExtra = (int)66,
		LetterExtraTransverse = (int)67,
		LetterPlus = (int)68,
		LetterRotated = (int)69,
		LetterSmall = (int)70,
		LetterTransverse = (int)71,
		MonarchEnvelope = (int)72,
		Note = (int)73,
		Number10Envelope = (int)74,
		Number11Envelope = (int)75,
		Number12Envelope = (int)76,
		Number14Envelope = (int)77,
		Number9Envelope = (int)78,
		PersonalEnvelope = (int)79,
		Prc16K = (int)80,
		Prc16KRotated = (int)81,
		Prc32K = (int)82,
		Prc32KBig = (int)83,
		Prc32KBigRotated = (int)84,
		Prc32KRotated = (int)85,
		PrcEnvelopeNumber1 = (int)86,
		PrcEnvelopeNumber10 = (int)87,
		PrcEnvelopeNumber10Rotated = (int)88,
		PrcEnvelopeNumber1Rotated = (int)89,
		PrcEnvelopeNumber2 = (int)90,
		PrcEnvelopeNumber2Rotated = (int)91,
		PrcEnvelopeNumber3 = (int)92,
		PrcEnvelopeNumber3Rotated = (int)93,
		PrcEnvelopeNumber4 = (int)94,
		PrcEnvelopeNumber4Rotated = (int)95,
		PrcEnvelopeNumber5 = (int)96,
		PrcEnvelopeNumber5Rotated = (int)97,
		PrcEnvelopeNumber6 = (int)98,
		PrcEnvelopeNumber6Rotated = (int)99,
		PrcEnvelopeNumber7 = (int)100,
		PrcEnvelopeNumber7Rotated = (int)101,
		PrcEnvelopeNumber8 = (int)102,
		PrcEnvelopeNumber8Rotated = (int)103,
		PrcEnvelopeNumber9 = (int)104,
		PrcEnvelopeNumber9Rotated = (int)105,
		Quarto = (int)106,
		Standard10x11 = (int)107,
		Standard10x14 = (int)108,
		Standard11x17 = (int)109,
		Standard12x11 = (int)110,
		Standard15x11 = (int)111,
		Standard9x11 = (int)112,
		Statement = (int)113,
		Tabloid = (int)114,
		TabloidExtra = (int)115,
		USStandardFanfold = (int)116,
	}

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal enum ParagraphListStyle
	{
		None = (int)0,
		Bulleted = (int)1,
		Numbered = (int)2,
	}

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal enum ReportExpressionType
	{
		Expression = (int)0,
		Linq = (int)1,
	}

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal enum RowType
	{
		Header = (int)0,
		Footer = (int)1,
		Detail = (int)2,
		GroupHeader = (int)3,
		GroupFooter = (int)4,
	}

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal enum TextAlign
	{
		Left = (int)0,
		Center = (int)1,
		Right = (int)2,
	}

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal enum TextDecoration
	{
		None = (int)0,
		Underline = (int)1,
	}

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal enum VerticalAlign
	{
		Top = (int)0,
		Middle = (int)1,
		Bottom = (int)2,
	}

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal enum ValidationErrorSeverity
	{
		Valid = 0,
		Warning = 1,
		Error = 2,
	}
}
