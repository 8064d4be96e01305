// Part of the Excel stand-in: writes a workbook as SpreadsheetML 2003 XML (which LibreOffice Calc
// opens) and reads such a file back: values, formats, column widths, row heights, names, list
// validation, page setup, frozen panes and zoom, and the built-in document properties.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// Saves a workbook by turning each distinct cell or column format into a shared style and
	/// writing sheets, names and options as SpreadsheetML, and loads such a file back into the same
	/// in-memory fields. In Write, the styleId lambda sorts a format's entries into a key, so equal
	/// formats reuse one ID numbered from s21 upward; WriteSheet fills that shared map while it
	/// walks the cells. Cell keys hold the row above bit 16 and the column in the low 16 bits. Read
	/// loads properties, then styles, then sheets, and only then names, because a name's RefersTo
	/// is looked up against an existing sheet. Import sends files whose root is a SpreadsheetML
	/// Workbook to Read and turns any other XML into a list.
	/// </summary>
	internal static class SpreadsheetMl
	{
		private const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";
		private const string O = "urn:schemas-microsoft-com:office:office";
		private const string X = "urn:schemas-microsoft-com:office:excel";
		private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

		// Column widths are characters in the object model and points in the file.
		private static double WidthToPoints(double characters) { return (characters * 7 + 5) * 0.75; }
		private static double PointsToWidth(double points) { return (points / 0.75 - 5) / 7; }

		public static void Write(Workbook workbook, string path)
		{
			Dictionary<string, string> styles = new Dictionary<string, string>();
			List<Dictionary<string, object>> formats = new List<Dictionary<string, object>>();
			Func<Dictionary<string, object>, string> styleId = format =>
			{
				if (format.Count == 0)
					return null;
				string key = string.Join(";", format.OrderBy(pair => pair.Key).Select(pair => pair.Key + "=" + pair.Value));
				string id;
				if (!styles.TryGetValue(key, out id))
				{
					styles[key] = id = "s" + (styles.Count + 21);
					formats.Add(format);
				}
				return id;
			};

			XElement names = new XElement(XName.Get("Names", Ss), workbook.names.Select(name =>
				new XElement(XName.Get("NamedRange", Ss), new XAttribute(XName.Get("Name", Ss), name.Key),
					new XAttribute(XName.Get("RefersTo", Ss), "='" + name.Value.sheet.Name + "'!" + ToR1C1(name.Value)))));
			List<XElement> sheets = workbook.Worksheets.list.Select(sheet => WriteSheet(workbook, sheet, styleId)).ToList();

			XElement root = new XElement(XName.Get("Workbook", Ss),
				new XAttribute(XNamespace.Xmlns + "o", O), new XAttribute(XNamespace.Xmlns + "x", X),
				new XAttribute(XNamespace.Xmlns + "ss", Ss),
				new XElement(XName.Get("DocumentProperties", O), workbook.properties.items
					.Where(property => property.Value.Value != null)
					.Select(property => new XElement(XName.Get(property.Key, O), Convert.ToString(property.Value.Value, Invariant)))),
				new XElement(XName.Get("Styles", Ss), formats.Select((format, i) => WriteStyle(format, "s" + (i + 21)))),
				names.HasElements ? names : null,
				sheets);
			XDocument document = new XDocument(new XDeclaration("1.0", "utf-8", null),
				new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""), root);
			document.Save(path);
		}

		private static XElement WriteSheet(Workbook workbook, Worksheet sheet, Func<Dictionary<string, object>, string> styleId)
		{
			XElement table = new XElement(XName.Get("Table", Ss));
			foreach (int column in sheet.columnWidths.Keys.Union(sheet.columnFormats.Keys).OrderBy(c => c))
			{
				Dictionary<string, object> format = sheet.EffectiveFormat(0, column);
				table.Add(new XElement(XName.Get("Column", Ss), new XAttribute(XName.Get("Index", Ss), column),
					sheet.columnWidths.ContainsKey(column) ? new XAttribute(XName.Get("Width", Ss), WidthToPoints(sheet.columnWidths[column]).ToString(Invariant)) : null,
					Attribute("StyleID", styleId(format))));
			}
			var rows = sheet.cells.Keys.Select(key => (int)(key >> 16)).Union(sheet.rowHeights.Keys).Distinct().OrderBy(r => r);
			foreach (int row in rows)
			{
				XElement rowElement = new XElement(XName.Get("Row", Ss), new XAttribute(XName.Get("Index", Ss), row),
					sheet.rowHeights.ContainsKey(row) ? new XAttribute(XName.Get("Height", Ss), sheet.rowHeights[row].ToString(Invariant)) : null);
				foreach (long key in sheet.cells.Keys.Where(key => (int)(key >> 16) == row).OrderBy(key => key))
				{
					int column = (int)(key & 0xFFFF);
					object value = sheet.cells[key].Value;
					rowElement.Add(new XElement(XName.Get("Cell", Ss), new XAttribute(XName.Get("Index", Ss), column),
						Attribute("StyleID", styleId(sheet.EffectiveFormat(row, column))),
						value == null ? null : new XElement(XName.Get("Data", Ss), new XAttribute(XName.Get("Type", Ss), TypeOf(value)), Text(value))));
				}
				table.Add(rowElement);
			}

			PageSetup page = sheet.PageSetup;
			XElement options = new XElement(XName.Get("WorksheetOptions", X),
				new XElement(XName.Get("PageSetup", X),
					new XElement(XName.Get("Layout", X), new XAttribute(XName.Get("Orientation", X), page.Orientation == XlPageOrientation.xlLandscape ? "Landscape" : "Portrait")),
					new XElement(XName.Get("Header", X), new XAttribute(XName.Get("Margin", X), Inches(page.HeaderMargin)),
						new XAttribute(XName.Get("Data", X), "&L" + page.LeftHeader + "&C" + page.CenterHeader + "&R" + page.RightHeader)),
					new XElement(XName.Get("Footer", X), new XAttribute(XName.Get("Margin", X), Inches(page.FooterMargin)),
						new XAttribute(XName.Get("Data", X), "&L" + page.LeftFooter + "&C" + page.CenterFooter + "&R" + page.RightFooter)),
					new XElement(XName.Get("PageMargins", X), new XAttribute(XName.Get("Bottom", X), Inches(page.BottomMargin)),
						new XAttribute(XName.Get("Left", X), Inches(page.LeftMargin)), new XAttribute(XName.Get("Right", X), Inches(page.RightMargin)),
						new XAttribute(XName.Get("Top", X), Inches(page.TopMargin)))),
				new XElement(XName.Get("Print", X), page.PrintGridlines ? new XElement(XName.Get("Gridlines", X)) : null,
					page.PrintHeadings ? new XElement(XName.Get("RowColHeadings", X)) : null),
				new XElement(XName.Get("Zoom", X), sheet.zoom),
				workbook.activeSheet == sheet ? new XElement(XName.Get("Selected", X)) : null);
			// Only a row split survives here, through splitRow and SplitHorizontal; Excel can also
			// freeze columns, but no column split is written or read.
			if (sheet.freezePanes && sheet.splitRow > 0)
				options.Add(new XElement(XName.Get("FreezePanes", X)), new XElement(XName.Get("FrozenNoSplit", X)),
					new XElement(XName.Get("SplitHorizontal", X), sheet.splitRow), new XElement(XName.Get("TopRowBottomPane", X), sheet.splitRow),
					new XElement(XName.Get("ActivePane", X), 2));

			// Every rule is written with type List, and Read rebuilds each rule only as a range
			// and a formula string; Excel also has whole-number, decimal, date, time, text-length
			// and custom validation.
			return new XElement(XName.Get("Worksheet", Ss), new XAttribute(XName.Get("Name", Ss), sheet.Name), table, options,
				sheet.validations.Select(rule => new XElement(XName.Get("DataValidation", X),
					new XElement(XName.Get("Range", X), ToR1C1(rule.Key)), new XElement(XName.Get("Type", X), "List"),
					new XElement(XName.Get("Value", X), rule.Value.TrimStart('=')))));
		}

		private static XElement WriteStyle(Dictionary<string, object> format, string id)
		{
			Func<string, object> get = key => { object value; return format.TryGetValue(key, out value) ? value : null; };
			XElement style = new XElement(XName.Get("Style", Ss), new XAttribute(XName.Get("ID", Ss), id));
			if (get("Horizontal") != null || get("Vertical") != null || get("WrapText") != null)
				style.Add(new XElement(XName.Get("Alignment", Ss),
					get("Horizontal") == null ? null : new XAttribute(XName.Get("Horizontal", Ss), get("Horizontal").ToString().Replace("xlHAlign", "")),
					get("Vertical") == null ? null : new XAttribute(XName.Get("Vertical", Ss), get("Vertical").ToString().Replace("xlVAlign", "")),
					get("WrapText") == null ? null : new XAttribute(XName.Get("WrapText", Ss), Convert.ToBoolean(get("WrapText")) ? 1 : 0)));
			// Whatever value is stored under Border, all four edges get a thin continuous line;
			// Excel keeps a separate line style and weight for each edge.
			if (get("Border") != null)
				style.Add(new XElement(XName.Get("Borders", Ss), new[] { "Left", "Top", "Right", "Bottom" }.Select(position =>
					new XElement(XName.Get("Border", Ss), new XAttribute(XName.Get("Position", Ss), position),
						new XAttribute(XName.Get("LineStyle", Ss), "Continuous"), new XAttribute(XName.Get("Weight", Ss), 1)))));
			if (get("FontName") != null || get("Size") != null || get("Bold") != null || get("Color") != null)
				style.Add(new XElement(XName.Get("Font", Ss),
					get("FontName") == null ? null : new XAttribute(XName.Get("FontName", Ss), get("FontName")),
					get("Size") == null ? null : new XAttribute(XName.Get("Size", Ss), Convert.ToDouble(get("Size")).ToString(Invariant)),
					get("Bold") == null ? null : new XAttribute(XName.Get("Bold", Ss), Convert.ToBoolean(get("Bold")) ? 1 : 0),
					get("Color") == null ? null : new XAttribute(XName.Get("Color", Ss), OleToHtml(get("Color")))));
			if (get("Interior") != null)
				style.Add(new XElement(XName.Get("Interior", Ss), new XAttribute(XName.Get("Color", Ss), OleToHtml(get("Interior"))),
					new XAttribute(XName.Get("Pattern", Ss), "Solid")));
			if (get("NumberFormat") != null)
				style.Add(new XElement(XName.Get("NumberFormat", Ss), new XAttribute(XName.Get("Format", Ss), get("NumberFormat"))));
			return style;
		}

		public static Workbook Read(string path)
		{
			if (!File.Exists(path))
				throw new System.Runtime.InteropServices.COMException("'" + path + "' could not be found.");
			XElement root = XDocument.Load(path).Root;
			Workbook workbook = new Workbook();
			XElement properties = root.Element(XName.Get("DocumentProperties", O));
			if (properties != null)
				foreach (XElement property in properties.Elements())
					workbook.properties[property.Name.LocalName].Value = property.Value;
			Dictionary<string, Dictionary<string, object>> styles = root.Elements(XName.Get("Styles", Ss)).Elements()
				.ToDictionary(style => (string)style.Attribute(XName.Get("ID", Ss)), ReadStyle);
			Func<XElement, Dictionary<string, object>> styleOf = element =>
			{
				string id = (string)element.Attribute(XName.Get("StyleID", Ss));
				return id != null && styles.ContainsKey(id) ? new Dictionary<string, object>(styles[id]) : null;
			};

			foreach (XElement element in root.Elements(XName.Get("Worksheet", Ss)))
			{
				Worksheet sheet = workbook.Worksheets.Append((string)element.Attribute(XName.Get("Name", Ss)));
				XElement table = element.Element(XName.Get("Table", Ss)) ?? new XElement("Table");
				int column = 0, row = 0;
				foreach (XElement columnElement in table.Elements(XName.Get("Column", Ss)))
				{
					column = (int?)columnElement.Attribute(XName.Get("Index", Ss)) ?? column + 1;
					double? width = (double?)columnElement.Attribute(XName.Get("Width", Ss));
					if (width != null)
						sheet.columnWidths[column] = PointsToWidth(width.Value);
					Dictionary<string, object> format = styleOf(columnElement);
					if (format != null)
						sheet.columnFormats[column] = format;
				}
				foreach (XElement rowElement in table.Elements(XName.Get("Row", Ss)))
				{
					row = (int?)rowElement.Attribute(XName.Get("Index", Ss)) ?? row + 1;
					double? height = (double?)rowElement.Attribute(XName.Get("Height", Ss));
					if (height != null)
						sheet.rowHeights[row] = height.Value;
					column = 0;
					foreach (XElement cellElement in rowElement.Elements(XName.Get("Cell", Ss)))
					{
						column = (int?)cellElement.Attribute(XName.Get("Index", Ss)) ?? column + 1;
						Cell cell = sheet.GetCell(row, column, true);
						cell.Format = styleOf(cellElement) ?? cell.Format;
						XElement data = cellElement.Element(XName.Get("Data", Ss));
						if (data != null)
							cell.Value = Parse((string)data.Attribute(XName.Get("Type", Ss)), data.Value);
					}
				}
				ReadOptions(workbook, sheet, element.Element(XName.Get("WorksheetOptions", X)));
				foreach (XElement rule in element.Elements(XName.Get("DataValidation", X)))
					sheet.validations.Add(new KeyValuePair<Range, string>(FromR1C1(sheet, rule.Element(XName.Get("Range", X)).Value),
						"=" + rule.Element(XName.Get("Value", X)).Value));
			}
			foreach (XElement name in root.Elements(XName.Get("Names", Ss)).Elements())
			{
				Match reference = Regex.Match((string)name.Attribute(XName.Get("RefersTo", Ss)), "^='?(.*?)'?!(.*)$");
				Worksheet sheet = (Worksheet)workbook.Worksheets[reference.Groups[1].Value];
				workbook.names[(string)name.Attribute(XName.Get("Name", Ss))] = FromR1C1(sheet, reference.Groups[2].Value);
			}
			workbook.activeSheet = workbook.activeSheet ?? workbook.Worksheets.list.First();
			workbook.Worksheets.created = workbook.Worksheets.Count;
			return workbook;
		}

		private static void ReadOptions(Workbook workbook, Worksheet sheet, XElement options)
		{
			if (options == null)
				return;
			PageSetup page = sheet.PageSetup;
			XElement setup = options.Element(XName.Get("PageSetup", X)) ?? new XElement("PageSetup");
			page.Orientation = (string)setup.Elements(XName.Get("Layout", X)).Attributes(XName.Get("Orientation", X)).FirstOrDefault() == "Landscape"
				? XlPageOrientation.xlLandscape : XlPageOrientation.xlPortrait;
			foreach (XElement part in setup.Elements().Where(e => e.Name.LocalName == "Header" || e.Name.LocalName == "Footer"))
			{
				Match data = Regex.Match((string)part.Attribute(XName.Get("Data", X)) ?? "", "^(?:&L(.*?))?(?:&C(.*?))?(?:&R(.*))?$", RegexOptions.Singleline);
				double margin = Points(part.Attribute(XName.Get("Margin", X)));
				if (part.Name.LocalName == "Header")
				{
					page.LeftHeader = data.Groups[1].Value; page.CenterHeader = data.Groups[2].Value; page.RightHeader = data.Groups[3].Value;
					page.HeaderMargin = margin;
				}
				else
				{
					page.LeftFooter = data.Groups[1].Value; page.CenterFooter = data.Groups[2].Value; page.RightFooter = data.Groups[3].Value;
					page.FooterMargin = margin;
				}
			}
			XElement margins = setup.Element(XName.Get("PageMargins", X));
			if (margins != null)
			{
				page.BottomMargin = Points(margins.Attribute(XName.Get("Bottom", X)));
				page.LeftMargin = Points(margins.Attribute(XName.Get("Left", X)));
				page.RightMargin = Points(margins.Attribute(XName.Get("Right", X)));
				page.TopMargin = Points(margins.Attribute(XName.Get("Top", X)));
			}
			XElement print = options.Element(XName.Get("Print", X));
			page.PrintGridlines = print != null && print.Element(XName.Get("Gridlines", X)) != null;
			page.PrintHeadings = print != null && print.Element(XName.Get("RowColHeadings", X)) != null;
			sheet.zoom = (int?)options.Element(XName.Get("Zoom", X)) ?? 100;
			sheet.freezePanes = options.Element(XName.Get("FreezePanes", X)) != null;
			sheet.splitRow = (int?)options.Element(XName.Get("SplitHorizontal", X)) ?? 0;
			if (options.Element(XName.Get("Selected", X)) != null)
				workbook.activeSheet = sheet;
		}

		private static Dictionary<string, object> ReadStyle(XElement style)
		{
			Dictionary<string, object> format = new Dictionary<string, object>();
			Action<string, string, string, Func<string, object>> read = (element, attribute, key, convert) =>
			{
				string value = (string)style.Elements(XName.Get(element, Ss)).Attributes(XName.Get(attribute, Ss)).FirstOrDefault();
				if (value != null)
					format[key] = convert(value);
			};
			read("Alignment", "Horizontal", "Horizontal", value => Enum.Parse(typeof(XlHAlign), "xlHAlign" + value));
			read("Alignment", "Vertical", "Vertical", value => Enum.Parse(typeof(XlVAlign), "xlVAlign" + value));
			read("Alignment", "WrapText", "WrapText", value => value == "1");
			read("Font", "FontName", "FontName", value => value);
			read("Font", "Size", "Size", value => double.Parse(value, Invariant));
			read("Font", "Bold", "Bold", value => value == "1");
			read("Font", "Color", "Color", HtmlToOle);
			read("Interior", "Color", "Interior", HtmlToOle);
			read("NumberFormat", "Format", "NumberFormat", value => value);
			if (style.Element(XName.Get("Borders", Ss)) != null)
				format["Border"] = XlLineStyle.xlContinuous;
			return format;
		}

		// Any other XML is imported as a list: a row per child of the root, a column per name.
		public static Workbook Import(string path)
		{
			XElement root = XDocument.Load(path).Root;
			if (root.Name == XName.Get("Workbook", Ss))
				return Read(path);
			Workbook workbook = new Workbook();
			Worksheet sheet = workbook.Worksheets.Append(Path.GetFileNameWithoutExtension(path));
			workbook.activeSheet = sheet;
			List<string> columns = new List<string>();
			int row = 1;
			foreach (XElement record in root.Elements())
			{
				row++;
				var fields = record.Attributes().Select(a => new { name = a.Name.LocalName, value = a.Value })
					.Concat(record.Elements().Select(e => new { name = e.Name.LocalName, value = e.Value }));
				if (!record.HasElements && !record.HasAttributes)
					fields = new[] { new { name = record.Name.LocalName, value = record.Value } };
				foreach (var field in fields)
				{
					if (!columns.Contains(field.name))
					{
						columns.Add(field.name);
						sheet.GetCell(1, columns.Count, true).Value = field.name;
					}
					sheet.GetCell(row, columns.IndexOf(field.name) + 1, true).Value = field.value;
				}
			}
			return workbook;
		}

		private static XAttribute Attribute(string name, string value)
		{
			return value == null ? null : new XAttribute(XName.Get(name, Ss), value);
		}

		private static string TypeOf(object value)
		{
			if (value is bool) return "Boolean";
			if (value is DateTime) return "DateTime";
			if (value is string || value is char) return "String";
			return "Number";
		}

		private static string Text(object value)
		{
			if (value is bool) return (bool)value ? "1" : "0";
			if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.fff", Invariant);
			return Convert.ToString(value, Invariant);
		}

		private static object Parse(string type, string text)
		{
			switch (type)
			{
				case "Number": return double.Parse(text, Invariant);
				case "Boolean": return text == "1";
				case "DateTime": return DateTime.Parse(text, Invariant);
				default: return text;
			}
		}

		private static string Inches(double points) { return (points / 72).ToString(Invariant); }

		private static double Points(XAttribute inches) { return inches == null ? 0 : double.Parse(inches.Value, Invariant) * 72; }

		private static string OleToHtml(object ole)
		{
			int color = Convert.ToInt32(ole);
			return string.Format("#{0:X2}{1:X2}{2:X2}", color & 0xFF, color >> 8 & 0xFF, color >> 16 & 0xFF);
		}

		private static object HtmlToOle(string html)
		{
			int rgb = int.Parse(html.TrimStart('#'), NumberStyles.HexNumber);
			return (rgb >> 16 & 0xFF) | (rgb & 0xFF00) | (rgb & 0xFF) << 16;
		}

		// Whole columns are written "C3", other areas "R1C1:R5C2".
		private static string ToR1C1(Range range)
		{
			bool allRows = range.top == 1 && range.bottom == Worksheet.MaxRows;
			string from = allRows ? "C" + range.left : "R" + range.top + "C" + range.left;
			string to = allRows ? "C" + range.right : "R" + range.bottom + "C" + range.right;
			return from == to ? from : from + ":" + to;
		}

		private static Range FromR1C1(Worksheet sheet, string reference)
		{
			string[] parts = reference.Split(':');
			Func<string, bool, int[]> corner = (part, start) =>
			{
				Match match = Regex.Match(part, "^(?:R(\\d+))?(?:C(\\d+))?$");
				return new[] {
					match.Groups[1].Success ? int.Parse(match.Groups[1].Value) : (start ? 1 : Worksheet.MaxRows),
					match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : (start ? 1 : Worksheet.MaxColumns) };
			};
			int[] from = corner(parts[0], true), to = corner(parts[parts.Length - 1], false);
			return new Range(sheet, from[0], from[1], to[0], to[1]);
		}
	}
}
