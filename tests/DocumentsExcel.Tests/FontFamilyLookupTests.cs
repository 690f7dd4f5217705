using Infragistics.Documents.Excel;
using Xunit;

namespace DocumentsExcel.Tests
{
    // The colour maths (HLS, tint, shade) works on System.Windows.Media.Color, which Mono does
    // not ship, so only the plain-logic parts of Utilities are tested here.
    public class FontFamilyLookupTests
    {
        [Fact]
        public void KnownFontNameGivesItsFamily()
        {
            Assert.Equal(FontFamilyInternal.Roman, Utilities.GetFontFamilyInternal("Times New Roman"));
            Assert.Equal(FontFamilyInternal.Modern, Utilities.GetFontFamilyInternal("Courier New"));
        }

        [Fact]
        public void NullFontNameGivesDontCare()
        {
            Assert.Equal(FontFamilyInternal.DontCare, Utilities.GetFontFamilyInternal(null));
        }

        [Fact]
        public void UnknownFontNameGivesDontCare()
        {
            Assert.Equal(FontFamilyInternal.DontCare, Utilities.GetFontFamilyInternal("No Such Font 123"));
        }
    }

    public class ComparerTests
    {
        [Fact]
        public void Int32ComparerDoesNotOverflowAtTheExtremes()
        {
            Assert.True(Utilities.Int32Comparer.Instance.Compare(int.MinValue, int.MaxValue) < 0);
            Assert.True(Utilities.Int32Comparer.Instance.Compare(int.MaxValue, int.MinValue) > 0);
        }
    }
}
