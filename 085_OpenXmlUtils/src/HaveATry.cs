/*
 * Writes a two-sheet workbook to a given path and, separately, checks an existing package against
 * Office 2010 schema rules. Save builds each sheet the same way: a worksheet part holding one row
 * with one text cell, then a Sheet entry in the workbook's Sheets list that points at that part by
 * relationship id. VerifyXLSXFile gathers every validation error into error.txt and then starts
 * that file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Diagnostics;
using DocumentFormat.OpenXml.Validation;

namespace OpenXmlUtils
{
	public class HaveATry
	{
		public static void Save(string saveFile)
		{
			SpreadsheetDocument spreadsheet = SpreadsheetDocument.Create(saveFile, SpreadsheetDocumentType.Workbook);

			var workbookPart = spreadsheet.AddWorkbookPart();

			workbookPart.Workbook = new Workbook();

			// Created once and shared by both sheets; each Sheet entry appended to it becomes a
			// tab.
			var sheets = spreadsheet.WorkbookPart.Workbook.AppendChild(new Sheets());

			var worksheet1Part = workbookPart.AddNewPart<WorksheetPart>();

			var worksheet1 = new Worksheet();

			var worksheet1Data = new SheetData();

			var worksheet1Row1 = new Row();

			var worksheet1Row1Cell1 = CreateTextCell("header 1", 0, "");

			worksheet1Row1.Append(worksheet1Row1Cell1);

			worksheet1Data.Append(worksheet1Row1);

			worksheet1.AppendChild(worksheet1Data);

			worksheet1Part.Worksheet = worksheet1;

			// Create a Tab name "Sheet1"

			var sheet1 = new DocumentFormat.OpenXml.Spreadsheet.Sheet()
				{
					Id = spreadsheet.WorkbookPart.GetIdOfPart(worksheet1Part),
					SheetId = 1,
					Name = "Sheet1"
				}; 

			// The Sheet entry ties the tab name and SheetId to the worksheet part through
			// GetIdOfPart, so SheetId 1 and 2 must stay distinct within the workbook.
			sheets.Append(sheet1);


			//second sheet

			var worksheet2Part = workbookPart.AddNewPart<WorksheetPart>();

			var worksheet2 = new Worksheet();

			var worksheet2Data = new SheetData();

			var worksheet2Row1 = new Row();

			var worksheet2Row1Cell1 = CreateTextCell("header2", 0, "data");

			worksheet2Row1.Append(worksheet2Row1Cell1);

			worksheet2Data.Append(worksheet2Row1);

			worksheet2.AppendChild(worksheet2Data);

			worksheet2Part.Worksheet = worksheet2;

			// Create a Tab name "Sheet2"

			var sheet2 = new DocumentFormat.OpenXml.Spreadsheet.Sheet()
			{
				Id = spreadsheet.WorkbookPart.GetIdOfPart(worksheet2Part),
				SheetId = 2,
				Name = "Sheet2"
			};

			sheets.Append(sheet2);


			// Closing writes the parts and relationships out to saveFile; until then the package
			// on disk is incomplete.
			spreadsheet.Close();
		}
		
		private static Cell CreateTextCell(string cellHeader, int index,  string text)
		{
			// Reorders the arguments into the order the TextCell constructor takes, with text
			// before index.
			TextCell cell = new TextCell(cellHeader, text, index);
			return cell;

		}

		public static void VerifyXLSXFile(string filePath)
		{
			var validator = new OpenXmlValidator(FileFormatVersions.Office2010);

			StringBuilder stringBuilder = new StringBuilder();

			// Opened read-only, so validation never changes the file.
			using (var document = SpreadsheetDocument.Open(filePath, false))
			{
				var errors = validator.Validate(document);

				foreach (var error in errors)
				{
					// Each error yields three lines: its description, the XPath of the offending
					// element and the URI of the part containing it.
					stringBuilder.AppendLine(error.Description);
					stringBuilder.AppendLine(error.Path.XPath);
					stringBuilder.AppendLine(error.Part.Uri.ToString());
				}
			}

			// The path is relative to the current working directory and is overwritten on each
			// call; with no errors the file is empty.
			File.WriteAllText("error.txt", stringBuilder.ToString());

			Process.Start(new ProcessStartInfo("error.txt"));
		}
	}
}
